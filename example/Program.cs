using System;
using UnityEngine;

/// <summary>
/// Does the host's part: the game's set-up and opening calls, then the Java side's messages, read
/// from standard input one a line as "GameObjectName method message" until input ends.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Application.platform = RuntimePlatform.Android;

        LanlazoManager manager = LanlazoManager.Instance;
        // A scene does this in Unity.
        new GameObject("OBBDownloader").AddComponent<OBBDownloaderJavaListener>();

        // onIncomingNotification stays free, so the native notification shows by default.
        manager.onLanlazoClosed += (exitCode, details) => Console.WriteLine("onLanlazoClosed(" + exitCode + ", " + details + ")");
        manager.grantCredits += (data, signature) => Console.WriteLine("grantCredits(" + data + ", " + signature + ")");
        manager.grantSku += (data, signature) => Console.WriteLine("grantSku(" + data + ", " + signature + ")");
        OBBDownloaderJavaListener.EventProgressChanged = (speed, averageSpeed) => Console.WriteLine("EventProgressChanged(" + speed + ", " + averageSpeed + ")");
        OBBDownloaderJavaListener.EventUnavailableNetwork = () => Console.WriteLine("EventUnavailableNetwork()");
        OBBDownloaderJavaListener.EventDownloadCompleted = () => Console.WriteLine("EventDownloadCompleted()");
        OBBDownloaderJavaListener.EventContinueDownloading = () => Console.WriteLine("EventContinueDownloading()");
        OBBDownloaderJavaListener.EventSendedDownloadMessage = (message) => Console.WriteLine("EventSendedDownloadMessage(" + message + ")");

        LanlazoSDK.setLogEnabled(true);
        LanlazoSDK.track(LanlazoSDK.LanlazoEventNames.GAME_STARTED);

        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] parts = line.Split(new char[] { ' ' }, 3);
            GameObject target = parts.Length < 2 ? null : GameObject.Find(parts[0]);
            if (target == null)
            {
                Console.WriteLine("expected: <GameObject name> <method> <message>, with a GameObject that exists");
                continue;
            }

            try
            {
                target.SendMessage(parts[1], parts.Length == 3 ? parts[2] : "");
            }
            catch (Exception e)
            {
                // Unity logs an exception thrown in a message handler and goes on.
                Console.WriteLine(e.GetType().Name + ": " + e.Message);
            }
        }
    }
}
