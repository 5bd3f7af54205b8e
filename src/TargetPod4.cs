/// <summary>
/// Points the guidance arrow at Parking4.
/// </summary>
public class TargetPod4 : TargetPod {
}
