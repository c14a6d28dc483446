/*
 * Makes a platform that disappears after the player stands on it and reappears later, with both
 * phases counted in frames. _time is one countdown whose meaning depends on whether the collider
 * is enabled. While enabled, it runs from _fallTime after the player lands; at zero the block
 * hides and the countdown restarts for the hidden phase. While disabled, it counts down to showing
 * the block again. Leaving the block sets _time to 0, which cancels a pending fall, and touching
 * its trigger hides it at once.
 */
using System;
using UnityEngine;

[Serializable]
public class Block_Hole : MonoBehaviour
{
    /// <summary>
    /// Frames in each phase: with 60, the block hides 60 frames after landing and returns 60 frames
    /// later.
    /// </summary>
    public int _fallTime;

    private int _time;

    private BoxCollider _boxCollider;

    private Renderer _renderer;

    public Block_Hole()
    {
        _fallTime = 60;
    }

    public virtual void Start()
    {
        _boxCollider = (BoxCollider)GetComponent(typeof(BoxCollider));
        _renderer = (Renderer)GetComponent(typeof(Renderer));
    }

    public virtual void Update()
    {
        if (_boxCollider.enabled)
        {
            // Zero means no player is standing on the block, so nothing counts down.
            if (_time != 0)
            {
                _time--;
                if (_time == 0)
                {
                    _time = _fallTime;
                    _boxCollider.enabled = false;
                    _renderer.enabled = false;
                }
            }
        }
        else if (_time != 0)
        {
            _time--;
            if (_time == 0)
            {
                _boxCollider.enabled = true;
                _renderer.enabled = true;
            }
        }
    }

    public virtual void OnCollisionEnter(Collision col)
    {
        if (_boxCollider.enabled && col.gameObject.tag == "Player")
        {
            _time = _fallTime;
        }
    }

    public virtual void OnCollisionExit(Collision col)
    {
        if (_boxCollider.enabled && col.gameObject.tag == "Player")
        {
            _time = 0;
        }
    }

    public virtual void OnTriggerEnter(Collider collider)
    {
        if (_boxCollider.enabled && collider.gameObject.tag == "Player")
        {
            _time = _fallTime;
            _boxCollider.enabled = false;
            _renderer.enabled = false;
        }
    }
}
