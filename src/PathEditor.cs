/*
 * Editor helper for waypoint paths. createPath collects the children in order as path_objs, and
 * OnDrawGizmos draws lines between consecutive waypoints. cloneObject replaces this object with a
 * stretched copy under the same parent, moves the waypoints into it, and destroys the original.
 */
using UnityEngine;
using System.Collections.Generic;

public class PathEditor : MonoBehaviour {
    public Color rayColor     = Color.white;
    public List<GameObject> path_objs = new List<GameObject>();

    public PathEditor(){}

    /// <summary>
    /// Child order becomes path order.
    /// </summary>
    public void createPath(){
        path_objs.Clear();
        for(int i=0; i<transform.childCount; i++){
            path_objs.Add(transform.GetChild(i).gameObject);
        }    
    }

    public void cloneObject() {
        // The clone copies this object's children too, so they are removed below.
        GameObject clone = Instantiate(gameObject, gameObject.transform.parent);

        RectTransform recttransform = clone.GetComponent<RectTransform>();
        recttransform.anchorMin = new Vector2(0, 0);
        recttransform.anchorMax = new Vector2(1, 1);
        recttransform.pivot = new Vector2(0.5f, 0.5f);
        recttransform.offsetMin = new Vector2(0, 0);
        // Anchors 0..1 with zero offsets stretch the clone to fill its parent.
        recttransform.offsetMax = new Vector2(0, 0);

        // i-- then i++ leaves i at 0, so child 0 is destroyed on each pass. DestroyImmediate
        // lowers childCount right away, and the loop stops when no children remain.
        for (int i=0; i<clone.transform.childCount; i--, i++){
            DestroyImmediate(clone.transform.GetChild(i).gameObject);
        }

        for (int i = 0; i < path_objs.Count; i++) {
            // The waypoints are moved before the original is destroyed, so they survive it.
            path_objs[i].transform.parent = clone.transform;
        }

        clone.name = name;

        // Rebuilds the clone's list from its new children.
        clone.GetComponent<PathEditor>().createPath();
        DestroyImmediate(gameObject);
    }

    void OnDrawGizmos() {
        Gizmos.color = rayColor;
        for (int i=0; i<path_objs.Count; i++){
            Vector3 cur = path_objs[i].transform.position;
            // Spheres start from the second waypoint, so the first one has only its line end; the
            // radius is 20 world units.
            if (i > 0) {
                Vector3 prev = path_objs[i-1].transform.position;
                Gizmos.DrawLine(prev, cur);
                Gizmos.DrawWireSphere(cur, 20f);
            }
        }
    }
}
