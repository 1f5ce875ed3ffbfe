using System;
using UnityEngine;

[Serializable]
public class TouchInfos
{
    public bool isTouched;
    public RaycastHit hitInfo;
    public Touch touchInfo;

    public TouchInfos(bool b, RaycastHit h, Touch t)
    {
        this.isTouched = b;
        this.hitInfo = h;
        this.touchInfo = t;
    }

    /// <summary>
    /// With this overload, hitInfo and touchInfo keep their default values and should only be read
    /// when isTouched is true.
    /// </summary>
    public TouchInfos(bool b)
    {
        this.isTouched = b;
    }
}
