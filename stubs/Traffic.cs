// Stand-in for the traffic package (TSTrafficSpawner, TSTrafficAI, TSSimpleCar_Wheel), the
// animation package's Locomotion and the effects package's starFxController.
using UnityEngine;

public class TSTrafficSpawner : MonoBehaviour
{
    public int totalAmountOfCars;
    public int Amount;

    /// <summary>Spawns Amount cars tagged TrafficCar, named TrafficCar1, TrafficCar2, ...</summary>
    void Start()
    {
        for (int i = 1; i <= Amount; i++)
        {
            GameObject car = new GameObject("TrafficCar" + i, typeof(Rigidbody), typeof(Collider));
            car.tag = "TrafficCar";
            car.transform.parent = transform;
        }
    }
}

public class TSTrafficAI : MonoBehaviour
{
    public delegate void OnUpdateAIDelegate(float steering, float brake, float throttle, bool isUpSideDown);
    public delegate void UpdateCarSpeedDelegate(out float speed);

    public OnUpdateAIDelegate OnUpdateAI;
    public UpdateCarSpeedDelegate UpdateCarSpeed;
    public float steering, brake, throttle = 1f;
    public float currentSpeed;

    /// <summary>Feeds the car's callbacks each fixed step.</summary>
    void FixedUpdate()
    {
        if (UpdateCarSpeed != null) UpdateCarSpeed(out currentSpeed);
        if (OnUpdateAI != null) OnUpdateAI(steering, brake, throttle, false);
    }
}

public class TSSimpleCar_Wheel : MonoBehaviour
{
    public float compression;
    public float AntiRollBarForce;
}

public class Locomotion
{
    readonly Animator animator;

    public Locomotion(Animator animator)
    {
        this.animator = animator;
    }

    public void Do(float speed, float direction)
    {
        animator.SetFloat("Speed", speed);
        animator.SetFloat("Direction", direction);
    }
}

public class starFxController : MonoBehaviour
{
    /// <summary>How many stars show.</summary>
    public int ea;
    public GameObject[] stars = new GameObject[0];

    void Update()
    {
        for (int i = 0; i < stars.Length; i++)
            stars[i].SetActive(i < ea);
    }
}
