/// <summary>
/// Points the guidance arrow at Parking5.
/// </summary>
public class TargetPod5 : TargetPod {
}
