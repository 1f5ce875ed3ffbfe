/*
 * Holds one touch lookup result: whether the object was hit, plus the raycast hit and touch that
 * found it.
 */
using System;
using UnityEngine;

[Serializable]
public class TouchInfos
{
    public bool isTouched;
    public RaycastHit hitInfo;
    public Touch touchInfo;

    public TouchInfos(bool isTouched, RaycastHit hitInfo, Touch touchInfo)
    {
        this.isTouched = isTouched;
        this.hitInfo = hitInfo;
        this.touchInfo = touchInfo;
    }

    /// <summary>
    /// Used when nothing was hit, so hitInfo and touchInfo keep their default struct values.
    /// </summary>
    public TouchInfos(bool isTouched)
    {
        this.isTouched = isTouched;
    }
}
