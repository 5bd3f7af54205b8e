using UnityEngine;

/// <summary>
/// The guidance arrow: turns to face target each frame. TargetPod1 to TargetPod7 each point at the
/// stop with the same suffix; only one is enabled at a time.
/// </summary>
public class TargetPod : MonoBehaviour {
    public Transform target;

    void Update () {
        transform.LookAt(target);
    }
}
