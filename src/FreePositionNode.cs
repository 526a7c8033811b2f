/*
 * Draws an editor-only wireframe box at each node: 4 units across its right axis, 8 along its
 * forward axis and 3 up in world Y. A sphere at the front face marks which way the node faces.
 */
using UnityEngine;

public class FreePositionNode : MonoBehaviour {
    // ReSharper disable Unity.PerformanceAnalysis
    private void OnDrawGizmos() {
        // Returning in play mode means the gizmo appears only while editing.
        if (Application.isPlaying) {
            return;
        }

        float w = 2;
        float h = 3;
        float l = 4;
        var p1 = transform.position + transform.forward * l + transform.right * w;
        var p2 = transform.position + transform.forward * l + transform.right * -w;
        var p3 = transform.position + transform.forward * -l + transform.right * w;
        var p4 = transform.position + transform.forward * -l + transform.right * -w;
        // Top corners rise along world Y, not the node's up axis, so a tilted node draws a sheared
        // box.
        var p5 = new Vector3(p1.x, p1.y + h, p1.z);
        var p6 = new Vector3(p2.x, p2.y + h, p2.z);
        var p7 = new Vector3(p3.x, p3.y + h, p3.z);
        var p8 = new Vector3(p4.x, p4.y + h, p4.z);
        // Four bottom edges, four top edges and four verticals make the box's twelve edges.
        ConnectLine(p1, p2);
        ConnectLine(p1, p3);
        ConnectLine(p2, p4);
        ConnectLine(p3, p4);
        ConnectLine(p5, p6);
        ConnectLine(p5, p7);
        ConnectLine(p6, p8);
        ConnectLine(p7, p8);
        ConnectLine(p1, p5);
        ConnectLine(p2, p6);
        ConnectLine(p3, p7);
        ConnectLine(p4, p8);

        // A radius-1 sphere, centred 1.5 up and 4 forward, sits at the middle of the front face.
        Gizmos.DrawSphere(new Vector3(transform.position.x, transform.position.y+1.5f,transform.position.z)+ transform.forward*l,
            1);
    }

    void ConnectLine(Vector3 p1, Vector3 p2) {
        Gizmos.DrawLine(p1, p2);
    }
}
