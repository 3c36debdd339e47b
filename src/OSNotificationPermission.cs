/// <summary>
/// Notification permission states with fixed values: 0 not determined, 1 denied, 2 authorized.
/// </summary>
public enum OSNotificationPermission
{
    NotDetermined = 0,
    Denied = 1,
    Authorized = 2
};
