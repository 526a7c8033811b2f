/*
 * Gathers every FreePositionNode in the scene under this object, then places a given transform on
 * a randomly picked node, slightly raised and facing the node's direction.
 */
using UnityEngine;

public class FreePositionManage : MonoBehaviour {
    public FreePositionNode[] freeposition;

    [ContextMenu("获取所有节点")]
    public void FindFreePosition() {
        // Editor context-menu command: it stores all nodes found and reparents only those not
        // already children of this transform.
        this.freeposition = FindObjectsOfType<FreePositionNode>();
        for (int i = 0; i < this.freeposition.Length; i++) {
            if(this.freeposition[i].transform.parent!= transform) {
                this.freeposition[i].transform.SetParent(this.transform);
            }
        }
    }

    public void SetRandomPosition(Transform t) {
        // The integer Random.Range excludes its upper bound, so the index runs from 0 to Length-1.
        // An empty array throws here.
        var fp= freeposition[Random.Range(0, freeposition.Length)];
        var pos= fp.transform.position;
        // Lifts the placed object 0.85 units above the node.
        pos.y += 0.85f;
        t.rotation= fp.transform.rotation;
        t.position = pos;
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
