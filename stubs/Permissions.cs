// Stand-in for the phone's permission dialog (AndroidPermissionsManager): it grants what is asked
// and calls back once for each permission.
using System;
using System.Collections.Generic;

public class AndroidPermissionCallback
{
    internal readonly Action<string> onGranted;

    public AndroidPermissionCallback(Action<string> onGrantedCallback, Action<string> onDeniedCallback)
    {
        onGranted = onGrantedCallback;
    }
}

public static class AndroidPermissionsManager
{
    internal static readonly HashSet<string> granted = new HashSet<string>();

    public static bool IsPermissionGranted(string permissionName)
    {
        return granted.Contains(permissionName);
    }

    public static void RequestPermission(string[] permissionNames, AndroidPermissionCallback callback)
    {
        foreach (string permission in permissionNames)
        {
            granted.Add(permission);
            callback.onGranted(permission);
        }
    }
}
