/*
 * Draws editor gizmo lines joining this object's child transforms in hierarchy order, refetching
 * them on every gizmo pass.
 */
using UnityEngine;

public class PathShow : MonoBehaviour {
    public Transform[] AllPaths;
    public Color Cgizmoz;
    void OnDrawGizmos() {
        AllPaths = transform.GetComponentsInChildren<Transform>();
        for (int i = 0; i < AllPaths.Length; i++)
        {
            // Index 0 is this object's own transform, so starting at 2 joins children only, e.g.
            // child 1 to child 2.
            if (i > 1 && AllPaths[i]!=transform )
            {
                Gizmos.DrawLine(AllPaths[i - 1].position, AllPaths[i].position);
                
            }

        }
	}
}
