/*
 * Each frame, this parents nothing but follows the target transform, turns to face the mission
 * handle's current target on the horizontal plane, and applies a tilt offset. It hides itself by
 * scaling to zero in free mode, when the mission target is inactive, when show is off, when nearer
 * than minDistance, or beyond maxDistance unless alwayShowInFarState is set. The tilt is
 * recomputed at the end of each frame, so it only takes effect on the next one.
 */
using UnityEngine;

public class MissionArrow : MonoBehaviour {

	public Transform target;
	public Vector3 angleOffset;
	private Vector3 point;
	private Vector3 point2;
	private MissionHandle mission;
	private bool isFreemode = false;
	public float value1 = 15;
	public float value2 = 20;
	public float minDistance = 10f;
	public float maxDistance = 130f;
	public bool show = true;
	public bool alwayShowInFarState = true;

	void Start() {
		isFreemode = ModeInfo.GetSington().IsInFreeMode();
	}
	void LateUpdate() {
		if(isFreemode) {
			this.transform.localScale = Vector3.zero;
			return;
		}
		if(!mission) {
			mission = FindObjectOfType<MissionHandle>();
		}
		if(mission && mission.nowTarget == null) {
			return;
		}
		// Reached only when the handle has a target; a missing follow target or handle removes the
		// arrow for good.
		if(!target || !mission) {
			Debug.Log("notargetorlevelsingle");
			Destroy(gameObject);
			return;
		}
		this.transform.position = target.position;
		this.transform.LookAt(mission.nowTarget.transform.position);
		// Keeping only yaw stops the arrow pitching toward targets above or below it.
		this.transform.eulerAngles = new Vector3(0, this.transform.eulerAngles.y, 0);
		this.transform.Rotate(angleOffset);

		point = mission.nowTarget.transform.position;
		// Matching heights makes both distance checks purely horizontal.
		point.y = this.transform.position.y;
		if(Vector3.Distance(point, this.transform.position) < minDistance
			|| (Vector3.Distance(point, this.transform.position) > maxDistance && !alwayShowInFarState)
			|| !mission.nowTarget.gameObject.activeSelf
			) {
			this.transform.localScale = Vector3.zero;
		} else {
			this.transform.localScale = Vector3.one;
		}
		if(!show) {
			this.transform.localScale = Vector3.zero;
		}
		point = target.forward;
		point.y = 0;
		point = point.normalized;
		point2 = this.transform.forward;
		point2.y = 0;
		point2 = point2.normalized;
		// Parallel forwards give 0-90=-90, newValue 1, so x tilt is value1 (15) and z is 0;
		// perpendicular gives 0, so x is 0 and z is value2 (20).
		float angle = Vector3.Angle(point, point2) - 90;
		float newValue = Mathf.Abs(angle) / 90;
		angleOffset.x = (newValue * (value1));
		angleOffset.z = ((1 - newValue) * (value2));
	}
}
