/*
 * Provides one lazily created instance that, on Android, checks whether the external-storage write
 * permission is granted and, if it isn't, requests both the write and read storage permissions
 * through AndroidPermissionsManager, logging the outcome. On other platforms the check passes and
 * nothing is requested.
 */
using UnityEngine;


public class AndroidPermissionsUsage
{
    private const string WRITE_STORAGE_PERMISSION = "android.permission.WRITE_EXTERNAL_STORAGE";
    private const string READ_STORAGE_PERMISSION = "android.permission.READ_EXTERNAL_STORAGE";

    private static AndroidPermissionsUsage _instance;
    public static AndroidPermissionsUsage Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new AndroidPermissionsUsage();
            }
            return _instance;
        }
    }


    public void InitiatePermissionsUsage()
    {
        if(!CheckPermissions())
        {
            AskForGrantPermissions();
        }
    }



    // PRIVATE

    private string[] permissionNames = new string[]
    {
        WRITE_STORAGE_PERMISSION,
        READ_STORAGE_PERMISSION
    };


    /// <summary>
    /// Private so that Instance is the only way to obtain an object.
    /// </summary>
    private AndroidPermissionsUsage()
    {
    }

    private bool CheckPermissions()
    {
        if (Application.platform != RuntimePlatform.Android)
        {
            return true;
        }

        // Only the write permission decides whether a request is made.
        return AndroidPermissionsManager.IsPermissionGranted(WRITE_STORAGE_PERMISSION);
    }

    private void AskForGrantPermissions()
    {
        // Both callbacks only log, so the result changes no state here.
        AndroidPermissionsManager.RequestPermission
        (
            permissionNames,
            new AndroidPermissionCallback
            (
                grantedPermission =>
                {
                    Debug.Log("permissions granted");
                },

                deniedPermission =>
                {
                    Debug.Log("permissions denied");
                }
            )
        );
    }
}
