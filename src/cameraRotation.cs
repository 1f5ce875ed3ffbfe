/*
 * Orbits the camera about its target each LateUpdate: one moving finger turns it 0.2 degrees per
 * pixel, a two-finger pinch changes its distance, and it is then set that far behind the target
 * along its rotation.
 */
using UnityEngine;

[System.Serializable]
public class cameraRotation : MonoBehaviour
{
	public Transform target;
	public float distance = 10;
	public float min = 5;
	public float max = 20;
	private float angleX;
	private float angleY;

	public virtual void LateUpdate ()
	{
		// One finger turns the camera around the target, and a pinch moves it nearer or further.
		if(Input.touches.Length == 1 && Input.touches[0].phase == TouchPhase.Moved)
		{
			angleX += Input.touches[0].deltaPosition.x * 0.2f;
			angleY -= Input.touches[0].deltaPosition.y * 0.2f;
		}
		else if(Input.touches.Length == 2)
		{
			Touch first = Input.touches[0];
			Touch second = Input.touches[1];
			float oldSpread = ((first.position - first.deltaPosition) - (second.position - second.deltaPosition)).magnitude;
			// Each pixel the pinch widens brings the camera 0.05 nearer; the old positions are
			// position minus deltaPosition.
			distance -= ((first.position - second.position).magnitude - oldSpread) * 0.05f;
		}
		distance = Mathf.Clamp(distance, min, max);
		Quaternion rotation = Quaternion.Euler(angleY, angleX, 0);
		transform.rotation = rotation;
		transform.position = target.position + rotation * new Vector3(0, 0, -distance);
	}
}
