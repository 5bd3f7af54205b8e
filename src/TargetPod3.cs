/// <summary>
/// Points the guidance arrow at Parking3.
/// </summary>
public class TargetPod3 : TargetPod {
}
