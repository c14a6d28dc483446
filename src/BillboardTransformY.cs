using System;
using UnityEngine;

[Serializable]
public class BillboardTransformY : MonoBehaviour
{
    public BillboardTransformY()
    {
    }

    /// <summary>
    /// Copies only the y component of the camera quaternion. The result is not normalised, so it
    /// only approximates a yaw-only turn.
    /// </summary>
    public virtual void Update()
    {
        float y = Camera.main.transform.rotation.y;
        Quaternion rotation = transform.rotation;
        rotation.y = y;
        transform.rotation = rotation;
    }
}
