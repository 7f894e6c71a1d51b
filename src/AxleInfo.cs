/*
 * Serializable pair of wheel colliders, flagged for drive and steering.
 */
using UnityEngine;

[System.Serializable]
public class AxleInfo
{
    public WheelCollider leftWheel,
                         rightWheel;
    public bool motor,
                steering;
}
