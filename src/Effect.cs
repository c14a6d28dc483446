/*
 * Drives one visual effect instance. Each public trigger method fires a named Animator trigger,
 * and test also gives the effect drifting motion. Movement runs in Update only while _moveSpeed is
 * nonzero: each frame it moves the object by _speed and scales _speed by _speedDecline.
 */
using System;
using UnityEngine;

[Serializable]
public class Effect : MonoBehaviour
{
    private float _speedDecline;

    private float _moveSpeed;

    private float _dir;

    private Vector3 _speed;

    private Animator _animator;

    public Effect()
    {
        _speed = new Vector3(0f, 0f, 0f);
    }

    /// <summary>
    /// Caching in Awake rather than Start lets EffectControl call the trigger methods right after
    /// Instantiate, before Start has run.
    /// </summary>
    public virtual void Awake()
    {
        _animator = (Animator)GetComponent(typeof(Animator));
    }

    public virtual void Update()
    {
        if (_moveSpeed != 0f)
        {
            Vector3 position = transform.position;
            position.x = position.x + _speed.x;
            transform.position = position;
            Vector3 position2 = transform.position;
            position2.y = position2.y + _speed.y;
            transform.position = position2;
            if (_speedDecline != 0f)
            {
                _speed.x *= _speedDecline;
                _speed.y *= _speedDecline;
            }
        }
    }

    public virtual void initMoveSpeed()
    {
        _moveSpeed = 0f;
        _speedDecline = 0f;
    }

    public virtual void bom()
    {
        _animator.SetTrigger("Bom");
    }

    public virtual void jump()
    {
        _animator.SetTrigger("Jump");
    }

    public virtual void itemGet()
    {
        _animator.SetTrigger("ItemGet");
    }

    /// <summary>
    /// dir is an angle in degrees. With 90, the first step is about (0, 0.2), then 0.18, 0.162 and
    /// so on; the steps shrink but never reach zero until initMoveSpeed stops the motion.
    /// </summary>
    public virtual void test(float dir)
    {
        _moveSpeed = 0.2f;
        _speedDecline = 0.9f;
        _dir = dir * Mathf.Deg2Rad;
        _speed.x = Mathf.Cos(_dir) * _moveSpeed;
        _speed.y = Mathf.Sin(_dir) * _moveSpeed;
        _animator.SetTrigger("Test");
    }
}
