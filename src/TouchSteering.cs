/*
 * Rotates a touched steering-wheel object to follow the finger and publishes how far it is turned.
 * Start schedules RotateWheelIfTouched to run repeatedly. Each run raycasts the touches, measures
 * the touch point's angle around the object's centre and adds the change to a clamped angleSum. It
 * then rotates the transform about Z and sets normalizedTurn from that sum. When no touch hits,
 * the sum decays back toward zero.
 */
using System;
using UnityEngine;

[Serializable]
public class TouchSteering : MonoBehaviour
{
    public Camera camToUse;
    private float firstAngle;
    private float previousAngle;
    private float angleSum;
    public float normalizedTurn;
    public int MAX_ROTATION = 360;
    private float SPRING = 0.9f;
    private Transform myTransform;
    private float ONE_UPON_MAX_ROTATION;

    public TouchSteering()
    {
        // Runs once at construction from MAX_ROTATION's initializer, giving 1/360 by default, so
        // normalizedTurn is angleSum divided by 360.
        this.ONE_UPON_MAX_ROTATION = 1f / this.MAX_ROTATION;
    }

    public void Start()
    {
        this.myTransform = base.transform;
        // The method is invoked by its name string, so renaming it breaks the schedule. It starts
        // after 0.1 s and repeats about 30 times a second.
        this.InvokeRepeating("RotateWheelIfTouched", 0.1f, 0.03333334f);
    }

    public void RotateWheelIfTouched()
    {
        TouchInfos infos = this.isGameObjectTouched(this.name);
        if (infos.isTouched)
        {
            RaycastHit hit = infos.hitInfo;
            // Touches within 0.02 units of the centre are ignored because the angle there changes
            // wildly with tiny movements.
            if (Vector3.Distance(hit.point, this.myTransform.position) > 0.02f)
            {
                // A zero firstAngle marks the start of a drag, so this call only records the
                // starting angle and adds nothing to the sum.
                if (this.firstAngle == 0f)
                {
                    // Atan2(dx, dy) measures from +Y toward +X in the range -180..180. The next
                    // line maps it to 0..360, so -90 becomes 270.
                    this.firstAngle = Mathf.Atan2(hit.point.x - this.myTransform.position.x, hit.point.y - this.myTransform.position.y) * Mathf.Rad2Deg;
                    this.previousAngle = (360f + this.firstAngle) % 360f;
                }
                else
                {
                    float angle = (360f + (Mathf.Atan2(hit.point.x - this.myTransform.position.x, hit.point.y - this.myTransform.position.y) * Mathf.Rad2Deg)) % 360f;
                    // A jump above 300 degrees means the angle crossed the 0/360 seam. For
                    // example, going from 350 to 10 adds 360 + 10 - 350 = 20, and a backward
                    // crossing from 10 to 350 adds 350 - 360 - 10 = -20.
                    if (Mathf.Abs(angle - this.previousAngle) > 300f)
                    {
                        if ((angle - this.previousAngle) < 0f)
                        {
                            this.angleSum += ((360f + angle) - this.previousAngle);
                        }
                        else
                        {
                            this.angleSum += (angle - 360f) - this.previousAngle;
                        }
                    }
                    else
                    {
                        this.angleSum += angle - this.previousAngle;
                    }
                    // Keeping the sum within ±MAX_ROTATION bounds normalizedTurn to -1..1 while
                    // the default scale is in use.
                    this.angleSum = Mathf.Clamp(this.angleSum, -this.MAX_ROTATION, this.MAX_ROTATION);
                    this.previousAngle = angle;
                }
            }
        }
        else
        {
            this.firstAngle = 0f;
            this.previousAngle = 0f;
            // Each untouched call keeps 90% of the sum, so 100 becomes 90, then 81, and it snaps
            // to zero once below one degree.
            this.angleSum *= this.SPRING;
            if (Mathf.Abs(this.angleSum) < 1f)
            {
                this.angleSum = 0f;
            }
        }
        this.normalizedTurn = this.angleSum * this.ONE_UPON_MAX_ROTATION;
        // The angle grows from +Y toward +X, and its negative is applied as the Z rotation.
        this.myTransform.eulerAngles = new Vector3(0f, 0f, -this.angleSum);
    }

    /// <summary>
    /// Returns on the first touch whose ray's nearest hit is an object named objName. Later touches
    /// are not checked.
    /// </summary>
    public TouchInfos isGameObjectTouched(string objName)
    {
        Touch touch;
        int i = 0;
        int length = Input.touches.Length;
        while (i < length)
        {
            touch = Input.touches[i];
            Ray ray = this.camToUse.ScreenPointToRay(touch.position);
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit) && (hit.collider.gameObject.name == objName))
            {
                return new TouchInfos(true, hit, touch);
            }
            i++;
        }
        return new TouchInfos(false);
    }

    /// <summary>
    /// Raycasts the given screen position, not each touch's position, and only when at least one
    /// touch exists. The loop body returns on its first pass.
    /// </summary>
    public bool checkTouch(Vector2 position)
    {
        int i = 0;
        int length = Input.touches.Length;
        while (i < length)
        {
            Ray ray = this.camToUse.ScreenPointToRay(position);
            RaycastHit hit;
            return Physics.Raycast(ray, out hit);
        }
        return false;
    }
}
