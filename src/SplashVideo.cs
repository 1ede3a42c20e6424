using UnityEngine;
using UnityEngine.SceneManagement;
/// <summary>
/// The splash flags are not read here. The scene loads at index 1 as soon as Start runs.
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
        SceneManager.LoadScene(1);
    }
}
