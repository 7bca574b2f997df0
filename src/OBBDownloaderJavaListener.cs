/*
 * Turns semicolon-separated text messages into calls on static delegates that other code
 * subscribes to. The first field names the message kind and later fields carry its values; unknown
 * kinds are ignored.
 */
using System;
using UnityEngine;
public class OBBDownloaderJavaListener : MonoBehaviour
{
    /// <summary>
    /// Gets the speed and then the average speed from a NewProgress message.
    /// </summary>
    public static Action<double, double> EventProgressChanged = null;
    public static Action EventUnavailableNetwork = null;
    public static Action EventDownloadCompleted = null;
    public static Action EventContinueDownloading = null;
    public static Action<string> EventSendedDownloadMessage = null;

    void AndroidReceiveMessage(string message)
    {
        // For example, "NewProgress;1.5;2" splits into three fields and raises
        // EventProgressChanged(1.5, 2).
        string[] substr = message.Split(new char[] { ';' });

        switch (substr[0])
        {
            case "NewProgress":
                string sSpeed = substr[1];
                string sAverageSpeed = substr[2];

                if (EventProgressChanged != null)
                {
                    EventProgressChanged(Convert.ToDouble(sSpeed), Convert.ToDouble(sAverageSpeed));
                }
                break;

            case "UnavailableNetvork":
                if (EventUnavailableNetwork != null)
                {
                    EventUnavailableNetwork();
                }
                break;

            case "DownloadComplete":
                if (EventDownloadCompleted != null)
                {
                    EventDownloadCompleted();
                }
                break;

            case "DownloadContinued":
                if (EventContinueDownloading != null)
                {
                    EventContinueDownloading();
                }
                break;
            case "DownloadMessage":
                // Only the second field is passed on, so text after a further semicolon is
                // dropped.
                string sMessage = substr[1];
                // Every event is null-checked since it may have no subscriber.
                if (EventSendedDownloadMessage != null)
                {
                    EventSendedDownloadMessage(sMessage);
                }
                break;
            default:
                break;
        }
    }
}
