/// <summary>
/// Points the guidance arrow at Parking1.
/// </summary>
public class TargetPod1 : TargetPod {
}
