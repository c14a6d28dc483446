/*
 * Moves the camera to follow the player horizontally and, above a certain height, vertically.
 * Start records the camera's starting position with only x made relative to the player, so z and
 * the base y stay absolute. Update places the camera at the player's x plus that offset, at a
 * fixed z. Its y stays at the starting height, or sits 0.5 below the player once the player is
 * above 2.5: for a player at y 4 the camera is at 3.5.
 */
using System;
using UnityEngine;

[Serializable]
public class CameraControl : MonoBehaviour
{
    private GameObject _player;

    private bool _moveFlag;

    private Vector3 _position;

    private Vector3 _offset;

    public CameraControl()
    {
    }

    public virtual void Start()
    {
        _moveFlag = true;
        _player = GameObject.FindGameObjectWithTag("Player");
        _position = default(Vector3);
        _offset = transform.position;
        _offset.x -= _player.transform.position.x;
    }

    public virtual void Update()
    {
        if (_moveFlag)
        {
            _position.x = _player.transform.position.x + _offset.x;
            _position.z = _offset.z;
            Vector3 position = _player.transform.position;
            if (!(position.y <= 2.5f))
            {
                Vector3 position2 = _player.transform.position;
                _position.y = position2.y - 0.5f;
            }
            else
            {
                _position.y = _offset.y;
            }
            transform.position = _position;
        }
    }

    public virtual void setMoveFlag(bool flag)
    {
        // Passing false freezes the camera in place, as Event_001 does during its dialogue.
        _moveFlag = flag;
    }
}
