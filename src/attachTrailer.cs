/*
 * Couples the trailer to the truck the first time a collider tagged Trailer enters this trigger. A
 * CharacterJoint added here takes the trailer's rigidbody, truckPlaceM and the trailer's map item
 * are destroyed, and support is hidden. midPoint then moves 7 units back and the camera distance
 * is pinned at 15.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class attachTrailer : MonoBehaviour
{
	private CharacterJoint trailerJoint;
	public Transform trailerModel;
	public bool isAttached;
	public GameObject support;
	public GameObject truckPlaceM;
	public GameObject attachPointTrailer;
	public GameObject midPoint;
	public GameObject mainCam;

	public virtual IEnumerator OnTriggerEnter (Collider other)
	{
		if(other.tag == "Trailer" && isAttached == false)
		{
			// Set first, so later contacts never add a second joint.
			isAttached = true;
			Destroy(trailerModel.gameObject.GetComponent<NJGMapItem>());
			Destroy(truckPlaceM);
			support.SetActive(false);
			trailerJoint = gameObject.AddComponent<CharacterJoint>();
			trailerJoint.connectedBody = trailerModel.GetComponent<Rigidbody>();
			trailerJoint.connectedAnchor = attachPointTrailer.transform.position;
			GetComponent<AudioSource>().PlayOneShot(GetComponent<AudioSource>().clip, 1f);
			Vector3 midPosition = midPoint.transform.localPosition;
			midPosition.z = midPoint.transform.localPosition.z - 7;
			midPoint.transform.localPosition = midPosition;
			mainCam.GetComponent<cameraRotation>().distance = 15;
			mainCam.GetComponent<cameraRotation>().min = 15;
			mainCam.GetComponent<cameraRotation>().max = 15;
			// Unity runs this handler as a coroutine, so the sound gets one second before its
			// AudioSource is removed.
			yield return new WaitForSeconds(1);
			Destroy(GetComponent<AudioSource>());
		}
	}
}
