/*
 * Detects a rigidbody coming to rest inside the parking zone: while the center trigger is touched,
 * no side trigger is, and horizontal speed stays below minVelocity, time builds toward
 * completeTime, optionally gated by heading. A progress bar is spawned lazily and removed when the
 * body leaves; on completion the body is stopped, ParkOK is sent, a notification is posted, and
 * Update then does nothing.
 */
using UnityEngine;

public class ParkArea : MonoBehaviour
{
    public ParkTriger[] Sides;
    public ParkTriger center;

    public float completeTime = 2;//达成需要的时间
    public string ParkCompleteSendMessge = "ParkComplete";
    public float angle;//与标准朝向的角度差
    public float time;
    public float progress;//进度 0-1
    public bool succeed = false;
    public GameObject parkinfo;
    public bool needDir = false;//是否需要判定朝向
    public bool supportInverDir = false;//角度大于90度时，是否采用180-angle计算
    float targetSpeed = 0;


    public float minAngle = 45;//判定角度最小值
    public float minVelocity = 0.1f;//判定速度

    public bool showZeroProcessWhileAngleLimit = false;    // 当朝向不对时, time 是否清零
    public ParkInfo bar;
    public int targetParkType;
    void Start()
    {

    }


    void Update()
    {
        if (succeed)
            return;

        if (center.hitCount > 0 && !succeed)
        {
            #region 错误提示
            if (center.target == null)
                Debug.LogError("Center NULL?!");
            if (center.target.GetComponentInParent<Rigidbody>() == null)
            {
                Debug.LogError(center.target.name + "---Rigidbody NULL?!");
                center.target = center.target.parent;
            }
            #endregion

            Rigidbody r = center.target.GetComponentInParent<Rigidbody>();
            Vector3 velocity = r.velocity;
            // Ignores vertical motion, so falling or bouncing does not count as moving.
            velocity.y = 0;
            targetSpeed = velocity.magnitude;

            if (Sides[0].hitCount == 0 && Sides[1].hitCount == 0 &&
                Sides[2].hitCount == 0 && Sides[3].hitCount == 0 && center.hitCount > 0
                &&
                targetSpeed < minVelocity
                    )
            {
                if (this.needDir == true)	//检测角度
                {
                    angle = Vector3.Angle(transform.forward, center.target.forward);
                    // Treats backing in as facing correctly, e.g. 150 degrees becomes 30.
                    if (angle > 90 && supportInverDir)
                        angle = 180 - angle;

                    if (angle > minAngle)
                    {
                        // When the heading is off, either the timer resets or the frame is
                        // skipped, leaving time and progress as they were.
                        if (showZeroProcessWhileAngleLimit)
                        { time = 0; }
                        else
                        { return; }
                    }
                }

                if (!bar)
                {
                    bar = Instantiate(parkinfo).GetComponent<ParkInfo>();
                    bar.SetType(targetParkType);
                }

                // 进度条进度
                if (!showZeroProcessWhileAngleLimit || angle <= minAngle)
                { time += Time.deltaTime; }

                // 时间满
                if (time >= completeTime)
                {
                    time = completeTime;
                    succeed = true;
                    r.velocity = Vector3.zero;
                    if (bar)
                    {
                        Destroy(bar.gameObject);
                    }
                    gameObject.SendMessage("ParkOK", center.target.gameObject, SendMessageOptions.DontRequireReceiver);
                    NotificationCenter.DefaultCenter.PostNotification(this, ParkCompleteSendMessge);
                }
                // progress is recomputed below this call, so the bar shows the value from the
                // previous frame.
                bar.SetBar(progress);
            }
            else
                time = 0;

            // e.g. 1 second of a 2-second completeTime gives 0.5.
            progress = time / completeTime;
        }
        else
        {
            // time is not reset here, so leaving the center and coming back still resumes from the
            // earlier value.
            if (bar)
            {
                Destroy(bar.gameObject);
            }
        }


    }
}
