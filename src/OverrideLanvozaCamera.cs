/*
 * On start, pushes the stored follow-camera settings into the game rule's SmoothFollow. An editor
 * command fills those fields from the scene camera's current data.
 */
using UnityEngine;

public class OverrideLanvozaCamera : MonoBehaviour
{
    public string cameraName;
    public SmoothFollowData cameraData;
    private void Start() {
        OverrideTargetData(CarParkGameRule.Instance.followCamera);
    }

    public void OverrideTargetData(SmoothFollow nowCamera) {
        nowCamera.OverrideCamera(cameraData);
    }

    [ContextMenu("获取当前的摄像机信息")]
    public void ReadNowCameraData() {
        // Reads whichever SmoothFollow FindObjectOfType returns, not necessarily the game rule's
        // camera.
        SmoothFollow sm= FindObjectOfType<SmoothFollow>();
        cameraName = sm.nowFollowData.name;
        cameraData= sm.nowFollowData.Copy();


    }

}
