/*
 * Turns touches on the on-screen gas, brake and gear textures into the bus's gasInput and
 * front-wheel brake torque. Each Update scans every touch. A touch that begins on a pedal records
 * its finger, and that finger ending or cancelling releases the pedal wherever it lifts. The gear
 * button toggles isReverse and its texture, which sets the sign of gasInput on the next gas press.
 */
using System;
using UnityEngine;

[Serializable]
public class touchInput : MonoBehaviour
{
    public DriveScript bus;
    public bool isReverse;
    public GUITexture gasPedal;
    public GUITexture brakePedal;
    public GUITexture transmissionControl;
    public Texture2D transmissionForward;
    public Texture2D transmissionReverse;
    public WheelCollider FrontLeftWheel;
    public WheelCollider FrontRightWheel;
    // The finger on each pedal, so it is released wherever that finger lifts or is cancelled.
    private int gasFinger = -1;
    private int brakeFinger = -1;

    public void Start()
    {
        // When brakeInput is set at start, the front wheels are held with torque 100 until the gas
        // is first pressed.
        if (bus.brakeInput)
        {
            FrontLeftWheel.brakeTorque = 100f;
            FrontRightWheel.brakeTorque = 100f;
        }
    }

    public void Update()
    {
        Touch touch;
        int i = 0;
        int length = Input.touches.Length;
        while (i < length)
        {
            touch = Input.touches[i];
            if ((touch.phase == TouchPhase.Began) && this.gasPedal.HitTest(touch.position))
            {
                FrontLeftWheel.brakeTorque = 0f;
                FrontRightWheel.brakeTorque = 0f;
                this.gasFinger = touch.fingerId;
                if (!this.isReverse)
                {
                    // Direction is fixed at press time, so toggling the gear while holding gas
                    // changes nothing until the next press.
                    bus.gasInput = 1;
                }
                else
                {
                    bus.gasInput = -1;
                }
            }
            else if (((touch.phase == TouchPhase.Ended) || (touch.phase == TouchPhase.Canceled)) && (touch.fingerId == this.gasFinger))
            {
                // Lifting the gas leaves a light drag torque of 2 rather than free rolling.
                FrontLeftWheel.brakeTorque = 2f;
                FrontRightWheel.brakeTorque = 2f;
                bus.gasInput = 0;
                this.gasFinger = -1;
            }
            // Checked separately from the gas, so both pedals can be handled in the same pass.
            // Braking zeroes gasInput but leaves gasFinger set, so lifting that finger later sets
            // the torque to 2.
            if ((touch.phase == TouchPhase.Began) && this.brakePedal.HitTest(touch.position))
            {
                this.brakeFinger = touch.fingerId;
                bus.gasInput = 0;
                FrontLeftWheel.brakeTorque = 40f;
                FrontRightWheel.brakeTorque = 40f;
            }
            else if (((touch.phase == TouchPhase.Ended) || (touch.phase == TouchPhase.Canceled)) && (touch.fingerId == this.brakeFinger))
            {
                // Releasing the brake sets the torque to zero, not to the gas-release drag of 2.
                FrontLeftWheel.brakeTorque = 0f;
                FrontRightWheel.brakeTorque = 0f;
                this.brakeFinger = -1;
            }
            // Each new touch beginning on the control flips the gear once. Held touches do not
            // repeat the flip.
            if ((touch.phase == TouchPhase.Began) && this.transmissionControl.HitTest(touch.position))
            {
                if (!this.isReverse)
                {
                    this.transmissionControl.texture = this.transmissionReverse;
                    this.isReverse = true;
                }
                else
                {
                    this.transmissionControl.texture = this.transmissionForward;
                    this.isReverse = false;
                }
            }
            i++;
        }
    }
}
