/// <summary>
/// Points the guidance arrow at Parking2.
/// </summary>
public class TargetPod2 : TargetPod {
}
