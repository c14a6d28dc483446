/*
 * Makes a platform the player can drop through by holding the s key while standing on it; it also
 * vanishes when its trigger is touched. While hidden, _time counts down from _fallTime frames, and
 * then both colliders and the renderer come back. _player is set only by a collision while the
 * block is solid and is cleared on any exit, so it marks a player currently on top.
 */
using System;
using UnityEngine;

[Serializable]
public class Block_Prop : MonoBehaviour
{
    public int _fallTime;

    /// <summary>
    /// Non-null only while a Player touches the solid block.
    /// </summary>
    private Player _player;

    private int _time;

    private BoxCollider _boxCollider;

    /// <summary>
    /// Entries 0 and 1 are toggled together, so the object needs at least two BoxColliders.
    /// </summary>
    private BoxCollider[] _boxColliders;

    private Renderer _renderer;

    public Block_Prop()
    {
        _fallTime = 60;
    }

    public virtual void Start()
    {
        _boxCollider = (BoxCollider)GetComponent(typeof(BoxCollider));
        _boxColliders = GetComponents<BoxCollider>();
        _renderer = (Renderer)GetComponent(typeof(Renderer));
    }

    public virtual void Update()
    {
        // The enabled state of _boxCollider is read as solid; while solid, _time is not counted.
        if (_boxCollider.enabled)
        {
            if (_player != null && Input.GetKey("s"))
            {
                // Clearing _player means one key press drops the player once; holding s has no
                // further effect until the block returns and the player lands again.
                _time = _fallTime;
                _boxColliders[0].enabled = false;
                _boxColliders[1].enabled = false;
                _renderer.enabled = false;
                _player = null;
            }
        }
        else if (_time != 0)
        {
            _time--;
            if (_time == 0)
            {
                _boxColliders[0].enabled = true;
                _boxColliders[1].enabled = true;
                _renderer.enabled = true;
            }
        }
    }

    public virtual void OnCollisionEnter(Collision col)
    {
        if (_boxCollider.enabled && col.gameObject.tag == "Player")
        {
            _player = (Player)col.gameObject.GetComponent(typeof(Player));
        }
    }

    public virtual void OnCollisionExit(Collision col)
    {
        if (col.gameObject.tag == "Player")
        {
            _player = null;
        }
    }

    public virtual void OnTriggerEnter(Collider collider)
    {
        if (_boxCollider.enabled && collider.gameObject.tag == "Player")
        {
            _time = _fallTime;
            _boxColliders[0].enabled = false;
            _boxColliders[1].enabled = false;
            _renderer.enabled = false;
        }
    }
}
