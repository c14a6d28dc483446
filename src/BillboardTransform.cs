/*
 * Each frame, copies the main camera's rotation onto this object so it faces the same way as the
 * camera.
 */
using System;
using UnityEngine;

[Serializable]
public class BillboardTransform : MonoBehaviour
{
    public BillboardTransform()
    {
    }

    public virtual void Update()
    {
        transform.rotation = Camera.main.transform.rotation;
    }
}
