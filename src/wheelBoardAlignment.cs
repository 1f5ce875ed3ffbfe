/*
 * On each physics step, copies a WheelCollider's rotation and steer angle onto this transform.
 * Spin and roll stay zero because nothing assigns them.
 */
using System;
using UnityEngine;

[Serializable]
public class wheelBoardAlignment : MonoBehaviour
{
    public WheelCollider CorrespondingCollider;
    private float RotationValue;
    private int wheelRotation;

    public void FixedUpdate()
    {
        base.transform.rotation = CorrespondingCollider.transform.rotation * Quaternion.Euler(RotationValue, CorrespondingCollider.steerAngle, this.wheelRotation);
    }
}
