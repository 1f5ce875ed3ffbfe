using UnityEngine;

[System.Serializable]
public class Parkingspace : MonoBehaviour
{
	public controlScript guiController;
	public string nextLevelName;

	// The truck reaching the parking space's trigger finishes the level.
	public virtual void OnTriggerEnter (Collider other)
	{
		if(other.tag == "Player")
			guiController.fireDone();
	}
}
