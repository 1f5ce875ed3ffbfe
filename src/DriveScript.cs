/*
 * Drives a wheel-collider vehicle every frame. Touch steering becomes the front steer angle, and
 * the gasInput that controlScript writes becomes front-wheel motor torque through an automatic
 * gearbox driven by front-wheel rpm. Sideways grip is low while turning and high when straight,
 * and drag rises with speed.
 */
using UnityEngine;

[System.Serializable]
public class DriveScript : MonoBehaviour
{
	public WheelCollider FrontLeftWheel;
	public WheelCollider FrontRightWheel;
	public WheelCollider BackLeftWheel;
	public WheelCollider BackRightWheel;
	public WheelCollider BackLeftWheel2;
	public WheelCollider BackRightWheel2;
	public float[] GearRatio;
	public int CurrentGear;
	public float EngineTorque = 600.0f;
	public float MaxEngineRPM = 3000.0f;
	public float MinEngineRPM = 1000.0f;
	public float EngineRPM;
	public int gasInput;
	public bool brakeInput;
	public TouchSteering steeringInput;
	public controlScript ingame;
	public Transform centerMass;

	public virtual void Awake ()
	{
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}

	public virtual void Start () 
	{
		rigidbody.centerOfMass = centerMass.localPosition;
	}

	public virtual void Update () 
	{
		// Stiffness is 1 while the front wheels are turned and 20 when they are straight. The
		// angle tested is the previous frame's, because steering is only set at the end of Update.
		if(FrontLeftWheel.steerAngle > 0 || FrontLeftWheel.steerAngle < 0)
		{
			SetSidewaysStiffness(FrontLeftWheel, 1);
			SetSidewaysStiffness(FrontRightWheel, 1);
			SetSidewaysStiffness(BackLeftWheel, 1);
			SetSidewaysStiffness(BackRightWheel, 1);
			SetSidewaysStiffness(BackLeftWheel2, 1);
			SetSidewaysStiffness(BackRightWheel2, 1);
		}
		else
		{
			SetSidewaysStiffness(FrontLeftWheel, 20);
			SetSidewaysStiffness(FrontRightWheel, 20);
			SetSidewaysStiffness(BackLeftWheel, 20);
			SetSidewaysStiffness(BackRightWheel, 20);
			SetSidewaysStiffness(BackLeftWheel2, 20);
			SetSidewaysStiffness(BackRightWheel2, 20);
		}
		// Drag is a twentieth of the speed halved; for example, 20 m/s gives 0.5.
		rigidbody.drag = rigidbody.velocity.magnitude / 40;
		// Engine rpm must be computed before ShiftGears reads it, so the torque lines below
		// already use the gear it picked.
		EngineRPM = (FrontLeftWheel.rpm + FrontRightWheel.rpm) / 2 * GearRatio[CurrentGear];
		ShiftGears();
		// Torque is divided by the current ratio and signed by gasInput: 600 / 3 gives 200, or
		// -200 in reverse, and 0 with the pedal up.
		FrontLeftWheel.motorTorque = EngineTorque / GearRatio[CurrentGear] * gasInput;
		FrontRightWheel.motorTorque = EngineTorque / GearRatio[CurrentGear] * gasInput;
		FrontLeftWheel.steerAngle = 45 * steeringInput.normalizedTurn;
		FrontRightWheel.steerAngle = 45 * steeringInput.normalizedTurn;
		
	}

	private void SetSidewaysStiffness(WheelCollider wheel, float stiffness)
	{
		WheelFrictionCurve friction = wheel.sidewaysFriction;
		friction.stiffness = stiffness;
		wheel.sidewaysFriction = friction;
	}

	public virtual void ShiftGears()
	{
		int AppropriateGear = 0;
		// Upshift takes the lowest-index gear that brings front-left rpm under the maximum. With
		// ratios {4,3,2} and 800 rpm in gear 0, 3200 ≥ 3000, and gear 1 gives 2400, so gear 1 is
		// chosen. If no gear qualifies, the current gear stays.
		if(EngineRPM >= MaxEngineRPM)
		{
			AppropriateGear = CurrentGear;
			for(int i = 0; i < GearRatio.Length; ++i)
			{
				if (FrontLeftWheel.rpm * GearRatio[i]  < MaxEngineRPM)
				{
					AppropriateGear = i;
					break;
				}
			}
			CurrentGear = AppropriateGear;
		}
		// Downshift scans from the highest index for the first gear that keeps rpm above the
		// minimum, and keeps the current gear if none does.
		if(EngineRPM <= MinEngineRPM)
		{
			AppropriateGear = CurrentGear;
			for(int j = GearRatio.Length-1; j >= 0; --j)
			{
				if (FrontLeftWheel.rpm * GearRatio[j]  > MinEngineRPM)
				{
					AppropriateGear = j;
					break;
				}
			}
			CurrentGear = AppropriateGear;
		}
	}
}
