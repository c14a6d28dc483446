/*
 * When an object tagged Player enters this trigger, its Rigidbody's vertical velocity is replaced
 * by _power while horizontal motion is kept, so every hit launches it at the same upward speed
 * however fast it was falling.
 */
using System;
using UnityEngine;

[Serializable]
public class Block_Jump : MonoBehaviour
{
    public int _power;

    public Block_Jump()
    {
        _power = 10;
    }

    public virtual void OnTriggerEnter(Collider collider)
    {
        if (collider.gameObject.tag == "Player")
        {
            Vector3 velocity = ((Rigidbody)collider.gameObject.GetComponent(typeof(Rigidbody))).velocity;
            velocity.y = _power;
            ((Rigidbody)collider.gameObject.GetComponent(typeof(Rigidbody))).velocity = velocity;
        }
    }
}
