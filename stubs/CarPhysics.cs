// Stand-in for the car-physics and camera package (RCC_CarControllerV3, RCC_Camera,
// RCC_MobileButtons): the settings the game changes are kept; there is no driving simulation.
using UnityEngine;

public class RCC_CarControllerV3 : MonoBehaviour
{
    public bool canControl;
    public float maxspeed = 220f;
    public float engineTorque = 2000f;
    public bool useDamage = true;

    public void ResetCar()
    {
        transform.eulerAngles = new Vector3(0, transform.eulerAngles.y, 0);
        Debug.Log("rcc: " + name + " reset");
    }
}

public class RCC_Camera : MonoBehaviour
{
    public enum CameraMode { TPS, FPS, WHEEL, FIXED, CINEMATIC, TOP }

    internal static RCC_Camera active;
    public CameraMode cameraMode;
    public GameObject playerCar;
    public float TPSDistance = 6f;
    public float TPSHeight = 2f;

    void OnEnable()
    {
        active = this;
    }

    public void SetPlayerCar(GameObject player)
    {
        playerCar = player;
    }

    public void ChangeCamera()
    {
        ChangeCamera((CameraMode)(((int)cameraMode + 1) % 6));
    }

    public void ChangeCamera(CameraMode mode)
    {
        cameraMode = mode;
    }
}

public class RCC_MobileButtons : MonoBehaviour
{
    /// <summary>0 arrows, 1 tilt, 2 steering wheel.</summary>
    public int controllerType;

    public void ChangeController(int index)
    {
        controllerType = index;
    }

    public void ChangeCamera()
    {
        if (RCC_Camera.active)
            RCC_Camera.active.ChangeCamera();
    }
}
