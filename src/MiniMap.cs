/*
 * Builds a minimap from the kingdom map: each child of rectContent that carries a BuildingKingdom
 * gets a dot under the "bound" child, placed at the building's anchored position divided by 23.
 * Each dot is coloured by the owner of the scene map node whose index is the building's buildId.
 * The dots are kept in a dictionary keyed by that buildId. updateData later recolours them from
 * the same map, so it needs InstanceNodeBuilding to have run first.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class MiniMap : MonoBehaviour
{
    public Transform rectContent;
    public GameObject nodeBuildingPre;

    private KingdomWarScene mScene;
    /// <summary>
    /// Keyed by buildId. Add throws on a duplicate id, so InstanceNodeBuilding can run only once:
    /// lstBuilding is never cleared, and a second call would hit the same ids.
    /// </summary>
    private Dictionary<int, NodeBuildScript> lstNodeMiniMap = new Dictionary<int, NodeBuildScript>();
    private List<Transform> lstBuilding = new List<Transform>();
    /// <summary>
    /// Divisor from map-content coordinates to minimap coordinates. PinchZoom uses the same 23 for
    /// its radar frame, so the two stay aligned.
    /// </summary>
    private float percent = 23f;

    // Use this for initialization
    void Start()
    {
        InstanceNodeBuilding();
    }

    public void InstanceNodeBuilding()
    {
        // Enumerating a Transform visits only its direct children, so nested buildings are not
        // picked up.
        foreach (Transform tf in rectContent)
        {
            BuildingKingdom bkFind = tf.GetComponent<BuildingKingdom>();
            if (bkFind != null)
            {
                lstBuilding.Add(tf);
            }
        }
        Debug.Log("NUMBER MINISSS: " + lstBuilding.Count);
        // GameObject.Find returns null when no object named "Script" exists, and GetComponent on
        // it then throws.
        mScene = GameObject.Find("Script").GetComponent<KingdomWarScene>();
        for (int i = 0; i < lstBuilding.Count; i++)
        {
            // Example: a building at (460, -230) gives a dot at (20, -10).
            float posX = lstBuilding[i].GetComponent<RectTransform>().anchoredPosition.x / percent;
            float posY = lstBuilding[i].GetComponent<RectTransform>().anchoredPosition.y / percent;
            GameObject objNodeBuild = (GameObject)GameObject.Instantiate(nodeBuildingPre);
            NodeBuildScript nodeMini = objNodeBuild.GetComponent<NodeBuildScript>();
            int id = lstBuilding[i].GetComponent<BuildingKingdom>().buildId;
            // Nodes is indexed by list position, so buildId must be a valid index into
            // mScene.mMap.Nodes.
            nodeMini.initData(mScene.mMap.Nodes[id].owner);
            objNodeBuild.transform.SetParent(transform.Find("bound").transform);
            objNodeBuild.name = "mini_" + id;
            lstNodeMiniMap.Add(id, nodeMini);
            objNodeBuild.transform.localScale = new Vector3(2f, 2f);
            // The position is set after SetParent, so the dot ends at the scaled position
            // regardless of where the reparenting left it.
            objNodeBuild.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(posX, posY, 0f);
        }
    }

    /// <summary>
    /// Reads mScene, which is set only inside InstanceNodeBuilding.
    /// </summary>
    public void updateData()
    {
        foreach (KeyValuePair<int, NodeBuildScript> items in lstNodeMiniMap)
        {
            NodeBuildScript nodeSc = items.Value;
            int id = items.Key;
            nodeSc.initData(mScene.mMap.Nodes[id].owner);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
