using UnityEngine;

/// <summary>
/// Walks a child of a stop's scene forward at speed while enabled, in scaled time.
/// </summary>
public class movemwnt : MonoBehaviour {
    public float speed = 2f;

    void Update () {
        transform.position += transform.forward * speed * Time.deltaTime;
    }
}
