// Stand-in for the UniAndroidPermission plug-in: every permission is granted.
using System;

public static class UniAndroidPermission
{
    public static bool IsPermitted(AndroidPermission permission)
    {
        return true;
    }

    public static void RequestPermission(AndroidPermission permission, Action onAllow, Action onDeny, Action onDenyAndNeverAskAgain)
    {
        if (null != onAllow)
            onAllow();
    }
}
