using UnityEngine;
using UnityEngine.SceneManagement;
/// <summary>
/// The splash flags are not read here. Start asks for the storage permissions, then loads the
/// scene at index 1.
/// </summary>
public class SplashVideo : MonoBehaviour
{
    public bool vitalSplash;
    public bool pelderixSplash;
    public bool titanSplash;
    public bool whiplashSplash;
    public bool bribeVelSplash;

    void Start()
    {
        AndroidPermissionsUsage.Instance.InitiatePermissionsUsage();
        SceneManager.LoadScene(1);
    }
}
