using UnityEngine;

/// <summary>
/// Each physics step, pushes opposite anti-roll forces into two wheels in proportion to how much
/// their compression differs.
/// </summary>
public class TSAntiRollBar : MonoBehaviour
{
    public TSSimpleCar_Wheel wheel1;
    public TSSimpleCar_Wheel wheel2;
    public float coefficient = 6000.0f;

    void FixedUpdate()
    {
        // With compressions of 0.3 and 0.1, the force is 0.2 × 6000 = 1200 for wheel1 and −1200
        // for wheel2.
        float force = (wheel1.compression - wheel2.compression) * coefficient;
        wheel1.AntiRollBarForce = force;
        wheel2.AntiRollBarForce = -force;
    }
}
