/*
 * Moves the player from keyboard input each frame. The d and a keys accelerate sideways, k
 * attacks, and m jumps once per press while grounded, and the resulting horizontal speed goes into
 * the StageCharacter and the rigidbody. The grounded state comes from StageCharacter.checkAirMove,
 * and the animation mode is picked from the input and that check unless Attack or Damage is
 * playing. Falling below y -4 resets the position, adds upward speed and applies damage. setStop
 * freezes all of this and zeroes sideways motion.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Player : MonoBehaviour
{
	private float _moveSpeed = 0.2f;
	private float _moveSpeedLimit = 3;
	private float _jumpSpeed = 6;
	private bool _stop;
	/// <summary>
	/// Records whether m is already held, so holding the key gives only one jump until it is
	/// released.
	/// </summary>
	private Hashtable _inputFlags = new Hashtable();
	private Rigidbody _rigidbody;
	private StageCharacter _character;
	private HPGauge _hpGauge;

	public virtual void Start()
	{
		_rigidbody = (Rigidbody)GetComponent(typeof(Rigidbody));
		_character = (StageCharacter)GetComponent(typeof(StageCharacter));

		_inputFlags["m"] = false;
		
		_hpGauge = (HPGauge)GameObject.Find( "PlayerHPGauge" ).gameObject.GetComponent( typeof(HPGauge) );
	}
	
	public virtual void Update()
	{
		if(!_stop)
		{
			bool airMove = false;
			if(_character.getAnimationMode() != "Damage")
			{
				if(Input.GetKey("d"))
				{
					_character.speedXYZ.x += _moveSpeed;
					if ( _character.speedXYZ.x > _moveSpeedLimit )
						_character.speedXYZ.x = _moveSpeedLimit;
				}
				else if(Input.GetKey("a"))
				{
					_character.speedXYZ.x -= _moveSpeed;
					if ( _character.speedXYZ.x < -_moveSpeedLimit )
						_character.speedXYZ.x = -_moveSpeedLimit;
				}
				else if(_character.speedXYZ.x != 0)
				{
					// With no input the speed decays by 10% each frame and snaps to 0 inside
					// ±0.01, so a speed of 3 reaches that band after about 55 frames.
					_character.speedXYZ.x *= 0.9f;
					if ( _character.speedXYZ.x < 0.01f && _character.speedXYZ.x > -0.01f )
						_character.speedXYZ.x = 0;
				}
				
				if(Input.GetKey("k"))
					_character.setAnimationMode("Attack");
				
				airMove = _character.checkAirMove();
				if(!airMove)
				{
					if(Input.GetKey("m"))
					{
						if(object.Equals(_inputFlags["m"], false))
						{
							_inputFlags["m"] = true;
							
							Vector3 v = _rigidbody.velocity;
							v.y = _jumpSpeed;
							_rigidbody.velocity = v;
						}
					}
					else
						_inputFlags["m"] = false;
				}
			}
				
			if(_character.getAnimationMode() != "Attack" && _character.getAnimationMode() != "Damage")
			{
				if(!airMove)
				{
					if(Input.GetKey("d") || Input.GetKey("a"))
						_character.setAnimationMode("Move");
					else
						_character.setAnimationMode("Wait");
				}
				else
					_character.setAnimationMode("Jump");
			}

			if(transform.position.y < -4)
			{
				Vector3 v = transform.position;
				v.x = 0;
				transform.position = v;
				
				Vector3 v1 = transform.position;
				v1.y = 1;
				transform.position = v1;

				if(_rigidbody.velocity.y < 10)
				{
					Vector3 v2 = _rigidbody.velocity;
					v2.y = v2.y + 10;
					_rigidbody.velocity = v2;
				}

				damage();
			}


			if(!airMove)
			{
				// While grounded, unless the speed is exactly the jump speed, an upward speed in
				// [0, 0.1) is raised to 0.197.
				if(_rigidbody.velocity.y != _jumpSpeed)
				{
					if(_rigidbody.velocity.y >= 0)
					{
						if(_rigidbody.velocity.y < 0.1f)
						{
							Vector3 v = _rigidbody.velocity;
							v.y = 0.197f;
							_rigidbody.velocity = v;
						}
					}
				}
			}

			// On each unstopped frame the horizontal velocity is overwritten from speedXYZ.x, so
			// other forces on x do not carry over.
			Vector3 v3 = _rigidbody.velocity;
			v3.x = _character.speedXYZ.x;
			_rigidbody.velocity = v3;
		}
	}

	public virtual void damage()
	{
		_character.setAnimationMode("Damage");
		_character.speedXYZ.x = 0;
		
		// HP is clamped at 0, and the gauge is only updated while HP stays above 0.
		Common.playerHp -= 10;
		if ( Common.playerHp < 0 ) 
			Common.playerHp = 0;
		
		if(Common.playerHp > 0)
			_hpGauge.setGaugeAnimation( Common.playerHp, Common.playerMaxhp );
	}

	public virtual void setStop(bool flag)
	{
		_stop = flag;
		
		if(flag == true)
		{
			Vector3 v = _rigidbody.velocity;
			v.x = 0;
			_rigidbody.velocity = v;

			Vector3 v1 = _rigidbody.velocity;
			v1.z = 0;
			_rigidbody.velocity = v1;

			_character.speedXYZ.x = 0;
			_character.speedXYZ.z = 0;
			
			_character.setAnimationMode("Wait");
		}
	}
}
