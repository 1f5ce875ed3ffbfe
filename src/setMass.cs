/*
 * At startup, moves the attached Rigidbody's centre of mass to a marker transform's local
 * position.
 */
using System;
using UnityEngine;

[Serializable]
public class setMass : MonoBehaviour
{
    public Transform centerOfMass;

    public void Start()
    {
        base.GetComponent<Rigidbody>().centerOfMass = centerOfMass.localPosition;
    }
}
