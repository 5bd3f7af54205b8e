using UnityEngine;

/// <summary>
/// Drives the van. Rotation writes the wheel into steer; a full wheel lock of divider degrees gives
/// steer ±1. The tyres stop turning while apply_brakes is set.
/// </summary>
public class CarController : MonoBehaviour {
    public float steer;
    public float divider = 270f;
    public static bool apply_brakes;
}
