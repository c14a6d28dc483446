/*
 * Each frame, copies only the y component of the main camera's rotation quaternion into this
 * object's rotation, keeping its own x, z and w components.
 */
using System;
using UnityEngine;

[Serializable]
public class BillboardTransformY : MonoBehaviour
{
    public BillboardTransformY()
    {
    }

    public virtual void Update()
    {
        Quaternion rotation = transform.rotation;
        rotation.y = Camera.main.transform.rotation.y;
        transform.rotation = rotation;
    }
}
