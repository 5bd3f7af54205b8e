/// <summary>
/// Points the guidance arrow at Parking7.
/// </summary>
public class TargetPod7 : TargetPod {
}
