/*
 * On each physics step, poses a visual wheel from its WheelCollider. It applies the collider's
 * rotation, then the steer angle, the accumulated spin and a fixed roll. Objects named Fr or Rr
 * get a 180-degree roll.
 */
using System;
using UnityEngine;

[Serializable]
public class trailerWheelAlignment : MonoBehaviour
{
    public WheelCollider CorrespondingCollider;
    private float RotationValue;
    private int wheelRotation;

    public void Start()
    {
        if (base.gameObject.name == "Fr" || base.gameObject.name == "Rr")
        {
            this.wheelRotation = 180;
        }
    }

    public void FixedUpdate()
    {
        base.transform.rotation = CorrespondingCollider.transform.rotation * Quaternion.Euler(RotationValue, CorrespondingCollider.steerAngle, this.wheelRotation);
        // rpm times 6 converts revolutions per minute to degrees per second (360/60), so 100 rpm
        // adds 600 degrees times deltaTime.
        RotationValue += (CorrespondingCollider.rpm * 6f) * Time.deltaTime;
    }
}
