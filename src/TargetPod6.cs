/// <summary>
/// Points the guidance arrow at Parking6.
/// </summary>
public class TargetPod6 : TargetPod {
}
