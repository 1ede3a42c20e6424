using UnityEngine;

/// <summary>
/// Spins the object about Y by 0.1 degree per frame, so the speed depends on frame rate.
/// </summary>
public class rotatingyaxis : MonoBehaviour
{
    float x;
    // Update is called once per frame
    void Update()
    {
        transform.eulerAngles = new Vector3(0, x, 0);
        x+=0.1f;
    }
}
