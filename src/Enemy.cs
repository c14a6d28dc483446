/*
 * Handles an enemy's health and its reactions to contact. A trigger from a Player calls
 * Player.damage. A trigger from an AttackPlayer object costs this enemy one hit point and starts
 * 10 frames in which no trigger has any effect, including contact with the player. Update counts
 * that window down and keeps the animation at Wait except during Damage.
 */
using System;
using UnityEngine;

[Serializable]
public class Enemy : MonoBehaviour
{
    /// <summary>
    /// Ten hits destroy the enemy, and each hit is followed by at least 10 frames before the next
    /// can land.
    /// </summary>
    private int _hp;

    public float _moveSpeed;

    public float _jumpSpeed;

    private int _damageTime;

    private System.Collections.Hashtable _inputFlags;

    private CharacterController _characterController;

    private StageCharacter _character;

    public Enemy()
    {
        _hp = 10;
        _moveSpeed = 2f;
        _jumpSpeed = 5f;
        _inputFlags = new System.Collections.Hashtable();
    }

    public virtual void Start()
    {
        _characterController = (CharacterController)GetComponent(typeof(CharacterController));
        _character = (StageCharacter)GetComponent(typeof(StageCharacter));
        _inputFlags["m"] = false;
    }

    public virtual void Update()
    {
        if (_damageTime > 0)
        {
            _damageTime--;
        }
        // A Damage mode is kept; any other mode is reset to Wait every frame.
        if (!(_character.getAnimationMode() == "Damage"))
        {
            _character.setAnimationMode("Wait");
        }
    }

    public virtual void OnTriggerEnter(Collider collider)
    {
        if (_damageTime == 0)
        {
            string tag = collider.gameObject.tag;
            if (tag == "Player")
            {
                ((Player)collider.gameObject.GetComponent(typeof(Player))).damage();
            }
            else if (tag == "AttackPlayer")
            {
                damage();
                _damageTime = 10;
            }
        }
    }

    public virtual void damage()
    {
        _hp--;
        // At zero the object is destroyed, and hp is clamped so it never goes negative.
        if (_hp <= 0)
        {
            _hp = 0;
            UnityEngine.Object.Destroy(gameObject);
        }
        else
        {
            _character.setAnimationMode("Damage");
        }
    }
}
