/// <summary>
/// Holds back notification display until registration allows it: showNotification calls the SDK at
/// once while RegistrationFlag is true and otherwise queues a request, which setting the flag to
/// true replays. Listening only sets ShouldShowNotification when a notification arrives, for
/// callers to poll.
/// </summary>
public static class LanlazoSDKExt
{
    private static bool m_isQueued;
    private static bool m_registrationFlag = true;

    public static void StartListenNotifications()
    {
        ShouldShowNotification = false;
        LanlazoManager.Instance.onIncomingNotification += OnIncomingNotification;
    }
    public static void StopListenNotifications()
    {
        LanlazoManager.Instance.onIncomingNotification -= OnIncomingNotification;
        ShouldShowNotification = false;
    }

    public static void showNotification()
    {
        if (m_registrationFlag)
            LanlazoSDK.showNotification();
        else
            m_isQueued = true;
    }

    private static void OnIncomingNotification()
    {
        ShouldShowNotification = true;
    }

    public static bool RegistrationFlag
    {
        set
        {
            m_registrationFlag = value;
            // Queued calls collapse into one replay, because the queue is a single flag.
            if (value && m_isQueued)
            {
               LanlazoSDK.showNotification();
                m_isQueued = false;
            }
        } 
        get { return m_registrationFlag; }
    }

    public static bool ShouldShowNotification { get; set; }
}
