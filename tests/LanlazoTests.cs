/*
 * Each test checks the Lanlazo bridge by capturing console output. The constructor sends
 * Console.Out to a fresh StringWriter, and the test then drives the manager or the SDK. It
 * compares the printed adapter lines, or what its own handlers collected, with the expected
 * values. A handler added to the shared manager instance is removed before asserting, so later
 * tests meet the default behavior again. xUnit builds a new instance for each test and disposes it
 * afterwards, so capture starts empty every time while the static SDK state carries over.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// One test a job of ../shared/JOBS.md, driven as the host drives it: the Java side's messages
/// through GameObject.SendMessage, the adapter's calls read from what the stand-in prints. The
/// engine's and the SDK's state is static, so the tests share one class and run one at a time.
/// </summary>
public class LanlazoTests : IDisposable
{
    /// <summary>
    /// AndroidJavaObject.Call prints the class name and a dot before the method, so each expected
    /// line is this prefix plus the method and its arguments.
    /// </summary>
    private const string ADAPTER = "com.lanlazo.unity.adapter.Adapter.";

    /// <summary>
    /// Kept so that Dispose can hand the real console back once the test ends.
    /// </summary>
    private readonly TextWriter m_console = Console.Out;
    private readonly StringWriter m_output = new StringWriter();

    public LanlazoTests()
    {
        // LanlazoSDK fetches the adapter once, in its static constructor, only on Android.
        Application.platform = RuntimePlatform.Android;
        // From here on every Console.WriteLine goes into m_output, Debug.Log and the adapter calls
        // included.
        Console.SetOut(m_output);
    }

    public void Dispose()
    {
        Console.SetOut(m_console);
    }

    private string[] Printed()
    {
        // RemoveEmptyEntries drops the empty piece after the final newline, so a writer with
        // nothing printed gives an empty array, which Assert.Empty accepts.
        return m_output.ToString().Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries);
    }

    private static void SendToManager(string methodName, string message)
    {
        // GameObject.Find returns null when no object has this name, so the manager's object must
        // already exist here. The first test shows that it does once Instance has been read.
        GameObject.Find("LanlazoAndroidObject").SendMessage(methodName, message);
    }

    [Fact]
    public void ManagerIsOneObjectAndItsAwakeClearsRegistration()
    {
        Assert.Same(LanlazoManager.Instance, LanlazoManager.Instance);
        Assert.NotNull(GameObject.Find("LanlazoAndroidObject"));

        // A manager created anew, as on a game restart, waits for registration again.
        LanlazoSDKExt.RegistrationFlag = true;
        // AddComponent runs Awake at once, so the assertion below sees what a new manager's Awake
        // does to the flag.
        new GameObject("restarted").AddComponent<LanlazoManager>();
        Assert.False(LanlazoSDKExt.RegistrationFlag);
    }

    [Fact]
    public void IncomingNotificationGoesToTheHandlerElseShowsNatively()
    {
        int raised = 0;
        LanlazoManager.onIncomingNotificationDlg handler = () => raised++;
        LanlazoManager.Instance.onIncomingNotification += handler;
        SendToManager("onIncomingNotificationMessage", "");
        LanlazoManager.Instance.onIncomingNotification -= handler;
        Assert.Equal(1, raised);
        // Nothing is printed while a handler is attached. With the handler removed, the same
        // message falls back to the adapter's showNotification.
        Assert.Empty(Printed());

        SendToManager("onIncomingNotificationMessage", "");
        Assert.Equal(new[] { ADAPTER + "showNotification()" }, Printed());
    }

    [Fact]
    public void LanlazoClosedGivesExitCodeAndDetails()
    {
        List<string> got = new List<string>();
        LanlazoManager.onLanlazoClosedDlg handler = (code, details) => got.Add(code + " " + details);
        LanlazoManager.Instance.onLanlazoClosed += handler;
        SendToManager("onLanlazoClosedMessage", "4:::details");
        SendToManager("onLanlazoClosedMessage", "shop:::details");
        LanlazoManager.Instance.onLanlazoClosed -= handler;

        // Messages take the form "code:::details". The expected list shows code 4 reaching
        // handlers as GO_TO_GAME_SHOP and a code that is not a number arriving as 0.
        Assert.Equal(new[] { "GO_TO_GAME_SHOP details", "0 details" }, got);
    }

    [Fact]
    public void CreditsGrantedSplitOnlyAtTheDelimiter()
    {
        List<string> got = new List<string>();
        LanlazoManager.grantCreditsDlg handler = (data, signature) => got.Add(data + "|" + signature);
        LanlazoManager.Instance.grantCredits += handler;
        // The JSON holds a single colon of its own, and the handler must still get all of it as
        // data and only what follows ":::" as the signature.
        SendToManager("grantCreditsMessage", "{\"credits\":100}:::c2ln");
        LanlazoManager.Instance.grantCredits -= handler;

        Assert.Equal(new[] { "{\"credits\":100}|c2ln" }, got);
    }

    [Fact]
    public void SkuGranted()
    {
        List<string> got = new List<string>();
        LanlazoManager.grantSkuDlg handler = (data, signature) => got.Add(data + "|" + signature);
        LanlazoManager.Instance.grantSku += handler;
        SendToManager("grantSkuMessage", "data:::signature");
        LanlazoManager.Instance.grantSku -= handler;

        Assert.Equal(new[] { "data|signature" }, got);
    }

    [Fact]
    public void ListeningForNotificationsReplacesTheDefaultShowUntilStopped()
    {
        LanlazoSDKExt.StartListenNotifications();
        SendToManager("onIncomingNotificationMessage", "");
        // While listening, the message sets ShouldShowNotification and prints nothing. After
        // StopListenNotifications the flag is false and the adapter shows the notification.
        Assert.True(LanlazoSDKExt.ShouldShowNotification);
        Assert.Empty(Printed());

        LanlazoSDKExt.StopListenNotifications();
        SendToManager("onIncomingNotificationMessage", "");
        Assert.False(LanlazoSDKExt.ShouldShowNotification);
        Assert.Equal(new[] { ADAPTER + "showNotification()" }, Printed());
    }

    [Fact]
    public void NotificationsHeldBackUntilRegistrationCollapseIntoOneShow()
    {
        LanlazoSDKExt.RegistrationFlag = true;
        LanlazoSDKExt.showNotification();
        Assert.Single(Printed());

        LanlazoSDKExt.RegistrationFlag = false;
        LanlazoSDKExt.showNotification();
        LanlazoSDKExt.showNotification();
        Assert.Single(Printed());

        // Two calls held while unregistered come out as one showNotification at the first switch
        // to true. Setting true again adds nothing, which leaves two lines in all.
        LanlazoSDKExt.RegistrationFlag = true;
        LanlazoSDKExt.RegistrationFlag = true;
        Assert.Equal(new[] { ADAPTER + "showNotification()", ADAPTER + "showNotification()" }, Printed());
    }

    [Fact]
    public void LoggingSwitch()
    {
        LanlazoSDK.setLogEnabled(true);
        // string.Join prints the bool through ToString, hence "True".
        Assert.Equal(new[] { ADAPTER + "setLogEnabled(True)" }, Printed());
    }

    [Fact]
    public void PurchaseWithMenu()
    {
        LanlazoSDK.startPurchase("gems_100", true, "payload");
        Assert.Equal(new[] { ADAPTER + "startPurchase(gems_100, True, payload)" }, Printed());
    }

    [Fact]
    public void ShowNotification()
    {
        LanlazoSDK.showNotification();
        Assert.Equal(new[] { ADAPTER + "showNotification()" }, Printed());
    }

    [Fact]
    public void LanlazoCenter()
    {
        LanlazoSDK.startLanlazoCenter("payload");
        Assert.Equal(new[] { ADAPTER + "startLanlazoCenter(payload)" }, Printed());
    }

    [Fact]
    public void EventTrackingPassesNameAndJsonAsGiven()
    {
        LanlazoSDK.track(LanlazoSDK.LanlazoEventNames.LEVEL_UP);
        LanlazoSDK.track(LanlazoSDK.LanlazoEventNames.LEVEL_UP, "{\"level\":2}");
        Assert.Equal(new[] { ADAPTER + "track(levelUp)", ADAPTER + "track(levelUp, {\"level\":2})" }, Printed());
    }

    [Fact]
    public void StorePurchaseTrackingSendsTheReasonAsItsInteger()
    {
        LanlazoSDK.trackStorePurchaseStarted("gems_100");
        LanlazoSDK.trackStorePurchaseSuccess("gems_100");
        LanlazoSDK.trackStorePurchaseFailure();
        // The parameterless overload prints no argument, and the enum value prints as its integer,
        // 2 here.
        LanlazoSDK.trackStorePurchaseFailure(LanlazoSDK.StoreFailureReasons.SIGNATURE_VERIFICATION);
        Assert.Equal(new[]
        {
            ADAPTER + "trackStorePurchaseStarted(gems_100)",
            ADAPTER + "trackStorePurchaseSuccess(gems_100)",
            ADAPTER + "trackStorePurchaseFailure()",
            ADAPTER + "trackStorePurchaseFailure(2)"
        }, Printed());
    }

    [Fact]
    public void OffAndroidTheAdapterGetsNothing()
    {
        // Calling once on Android first makes sure the adapter has been fetched. The silent calls
        // after the switch then show the platform is checked on every call, not only at fetch.
        LanlazoSDK.track("before");
        Application.platform = RuntimePlatform.LinuxPlayer;
        LanlazoSDK.track("after");
        LanlazoSDK.startPurchase("gems_100", false, "payload");
        Assert.Equal(new[] { ADAPTER + "track(before)" }, Printed());
    }

    [Fact]
    public void ObbDownloadStatusRaisesTheEventOfItsTag()
    {
        List<string> got = new List<string>();
        // These are static fields that are assigned, not added to, so they replace whatever an
        // earlier test or the host set.
        OBBDownloaderJavaListener.EventProgressChanged = (speed, averageSpeed) => got.Add("progress " + speed + " " + averageSpeed);
        OBBDownloaderJavaListener.EventUnavailableNetwork = () => got.Add("unavailable");
        OBBDownloaderJavaListener.EventDownloadCompleted = () => got.Add("completed");
        OBBDownloaderJavaListener.EventContinueDownloading = () => got.Add("continued");
        OBBDownloaderJavaListener.EventSendedDownloadMessage = (message) => got.Add("message " + message);
        GameObject downloader = new GameObject("OBBDownloader");
        downloader.AddComponent<OBBDownloaderJavaListener>();

        foreach (string message in new[] { "NewProgress;512;480", "UnavailableNetvork", "DownloadComplete",
            "DownloadContinued", "DownloadMessage;text", "Unknown;1" })
        {
            // Sent to this object directly, since Find returns the first object with a name, and
            // an earlier test may have made one too.
            downloader.SendMessage("AndroidReceiveMessage", message);
        }

        // Tag and values are split at ';', so "512;480" reaches the handler as two numbers.
        // "Unknown" matches no tag and raises nothing, which is why the list ends at five.
        Assert.Equal(new[] { "progress 512 480", "unavailable", "completed", "continued", "message text" }, got);
    }
}
