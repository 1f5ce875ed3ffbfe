/*
 * Tells the GUI controller the attempt failed whenever this object collides with anything not
 * tagged noHit.
 */
using System;
using UnityEngine;

[Serializable]
public class hitSomething : MonoBehaviour
{
    public controlScript guiController;

    public void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag != "noHit")
        {
            guiController.fireFailed();
        }
    }
}
