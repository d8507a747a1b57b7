/*
 * Orbits this object around target on the vertical axis in response to horizontal drags, but only
 * while a ray from the current NGUI camera hits no collider. Each drag adds to a goal angle, and a
 * second angle moves 10% of the way toward that goal every frame. Only the change since the
 * previous frame is applied, so the turn eases and keeps gliding briefly after release.
 */
using UnityEngine;

public class DragCameraAround : MonoBehaviour {
    private Ray uiRay;
    private RaycastHit uiHit;

    /// <summary>
    /// The target.
    /// </summary>
    public Transform target;

    /// <summary>
    /// The angle.
    /// </summary>
    private float angle;

    /// <summary>
    /// The current angle.
    /// </summary>
    private float currentAngle;

    /// <summary>
    /// The last angle.
    /// </summary>
    private float lastAngle;

    /// <summary>
    /// 速度
    /// </summary>
    private float speedX = 300f;

    

    /// <summary>
    /// Start this instance.
    /// </summary>
    void Start()
    {
    }

    /// <summary>
    /// Update this instance.
    /// </summary>
    void Update()
    {
        // A missed raycast writes a default hit whose collider is null, so uiHit never keeps a
        // stale hit from an earlier frame.
        uiRay = UICamera.currentCamera.ScreenPointToRay (Input.mousePosition);
        Physics.Raycast(uiRay, out uiHit);
        if(!uiHit.collider) //没点击到UI上
        {
            RotateCamera();
        }
    }

    private void RotateCamera()
    {

        //安卓上的环绕方式
        if (Application.platform == RuntimePlatform.Android)
        {
            // Touch turning uses a slower gain than the mouse's starting value of 300.
            speedX = 50f;

            if (Input.touchCount == 1)
            {
                Touch t0 = Input.GetTouch(0);
                if (t0.phase == TouchPhase.Moved)
                {
                    // These four checks accept only drags whose pointer lies strictly inside the
                    // screen.
                    if (Input.mousePosition.x > 0)
                    {
                        if (Input.mousePosition.x < Screen.width)
                        {
                            if (Input.mousePosition.y < Screen.height)
                            {
                                if (Input.mousePosition.y > 0)
                                {
                                    angle += Input.GetAxis("Mouse X") * speedX * Time.deltaTime;
                                }
                            }
                        }
                    }
                }
            }

            // For example, with angle 10 and currentAngle 0, the first frame turns 1 degree and
            // the next turns 0.9, with each step shrinking as the goal is approached.
            currentAngle = Mathf.Lerp(currentAngle, angle, 0.10f);
            this.transform.RotateAround(target.position, Vector3.up, currentAngle - lastAngle);
            lastAngle = currentAngle;
        }
        else
        {
            // PC
            if (Input.GetMouseButton(0))
            {
                if (Input.mousePosition.x > 0)
                {
                    if (Input.mousePosition.x < Screen.width)
                    {
                        if (Input.mousePosition.y < Screen.height)
                        {
                            if (Input.mousePosition.y > 0)
                            {
                                angle += Input.GetAxis("Mouse X") * speedX * Time.deltaTime;
                            }
                        }
                    }
                }
            }

            currentAngle = Mathf.Lerp(currentAngle, angle, 0.10f);
            this.transform.RotateAround(target.position, Vector3.up, currentAngle - lastAngle);
            lastAngle = currentAngle;

        }
    }



    /// <summary>
    /// 角度转换
    /// </summary>
    /// <returns>The angle.</returns>
    /// <param name="angle">Angle.</param>
    private float ClampAngle(float angle)
    {
        // Shifts by 360 at most once before clamping. For example, 400 becomes 40, but 800 becomes
        // 440 and is then clamped to 360.
        if (angle < -360F)
            angle += 360F;
        if (angle > 360F)
            angle -= 360F;
        return Mathf.Clamp(angle, -360, 360);
    }
}
