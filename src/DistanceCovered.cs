/*
 * Holds the latest checkpoint fractions written by DistanceCalculate for each racer.
 */
using UnityEngine;

public class DistanceCovered : MonoBehaviour
{

    public float Player_distance;
    public float Enemy_distance;

}
