/*
 * Holds a sprite character's state on a texture-sheet material. This covers its horizontal speed,
 * which other code such as the player reads and writes, the sheet cell to show, and an animation
 * mode mirrored to Animator triggers. Update reapplies the cell each frame but sends only changes,
 * and it flips the sprite by x scale when the speed is beyond 0.1 either way. checkAirMove reports
 * whether the character is off the ground by casting rays down from both sides of its box
 * collider.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class StageCharacter : MonoBehaviour
{
	public Vector3 speedXYZ = new Vector3();
	public float offsetX;
	public float offsetY;
	public float lengthX = 1;
	public float lengthY = 1;
	
	public Material[] materials;
	
	/// <summary>
	/// These start at -1, so the first Update sends both scale and offset for any non-negative cell
	/// values.
	/// </summary>
	private int _saveLengthX = -1;
	private int _saveLengthY = -1;
	private int _saveOffsetX = -1;
	private int _saveOffsetY = -1;
	
	private Vector2 _offset = new Vector2();
	private Vector2 _scale = new Vector2();
	
	private Rigidbody _rigidbody;
	private Material _material;
	private Animator _animator;
	private string _animationMode = string.Empty;
	private Hashtable _animatorHash = new Hashtable();
	private BoxCollider _hitBoxCollider;
	private float _hitHalfSize;
	private Vector3 _airMovePosition = new Vector3();

	public virtual void Start()
	{
		_rigidbody = (Rigidbody)GetComponent(typeof(Rigidbody));
		_material = GetComponent<Renderer>().material;
		_animator = GetComponent<Animator>();

		if( GetComponent(typeof(BoxCollider)) != null )
		{
			_hitBoxCollider = (BoxCollider)GetComponent(typeof(BoxCollider));
			_hitHalfSize = _hitBoxCollider.size.x * 0.5f;
		}
	}

	public virtual void Update()
	{
		// Inspector values are truncated to whole cells, so offsetX 2.7 selects column 2.
		setTextureOffsetNums( (int)offsetX, (int)offsetY, (int)lengthX, (int)lengthY );
		
		if(speedXYZ.x > 0.1f)
		{
			Vector3 v = transform.localScale;
			v.x = 1;
			transform.localScale = v;
		}
		else if(speedXYZ.x < -0.1f)
		{
			Vector3 v = transform.localScale;
			v.x = -1;
			transform.localScale = v;
		}
	}

	public virtual void setMaterial(int num)
	{
		if(materials.Length > 0 && num >= 0 && num < materials.Length)
		{
			GetComponent<Renderer>().material = materials[num];
			_material = GetComponent<Renderer>().material;
		}
	}

	/// <summary>
	/// Scale and offset are each sent only when changed, and a new scale sends the offset again.
	/// </summary>
	public virtual void setTextureOffsetNums(int x, int y, int lengthX, int lengthY)
	{
		if(_saveLengthX != lengthX || _saveLengthY != lengthY)
		{
			_saveLengthX = lengthX;
			_saveLengthY = lengthY;
			
			_scale.x = 1f/lengthX;
			_scale.y = 1f/lengthY;
			
			_material.SetTextureScale("_MainTex",_scale);
			_saveOffsetX = -1;
		}
		
		if(_saveOffsetX != x || _saveOffsetY != y)
		{
			_saveOffsetX = x;
			_saveOffsetY = y;
			
			_offset.x = _scale.x * x;
			_offset.y = _scale.y * y;
			_offset.y = 1 - _offset.y - _scale.y;
			
			_material.SetTextureOffset("_MainTex",_offset);
		}
	}

	/// <summary>
	/// A trigger fires only when the mode changes, so calling this every frame with the same name
	/// fires it once. resetAnimationMode clears the mode so the same name can fire again.
	/// </summary>
	public virtual void setAnimationMode(string name)
	{
		if(_animationMode != name)
		{
			_animationMode = name;
			_animator.SetTrigger(name);
		}
	}

	public virtual void resetAnimationMode()
	{
		_animationMode = string.Empty;
	}

	public virtual string getAnimationMode()
	{
		return _animationMode;
	}

	public virtual bool checkAirMove()
	{
		bool flag = true;

		// Without a box collider the character always counts as airborne.
		if(_hitBoxCollider != null)
		{
			RaycastHit hit = new RaycastHit();
			float distance = 0.5f;
			// An upward speed of 0.2 or more counts as airborne without any raycast.
			if(_rigidbody.velocity.y < 0.2f)
			{
				// The ray origins are 0.49 below the collider center, at its left and right x
				// edges. A hit nearer than 0.1 means grounded, and the right ray is cast only when
				// the left one finds no ground.
				_airMovePosition.x = transform.position.x + _hitBoxCollider.center.x - _hitHalfSize;
				_airMovePosition.y = transform.position.y + _hitBoxCollider.center.y - 0.49f;
				_airMovePosition.z = transform.position.z + _hitBoxCollider.center.z;
				
				Physics.Raycast( _airMovePosition, Vector3.down, out hit, distance );
				if(hit.collider != null && hit.distance < 0.1f)
				{
					flag = false;
				}
				else
				{
					_airMovePosition.x = transform.position.x + _hitBoxCollider.center.x + _hitHalfSize;
					
					Physics.Raycast( _airMovePosition, Vector3.down, out hit, distance );
					if(hit.collider != null)
					{
						if(hit.distance < 0.1f)
							flag = false;
					}
				}
			}
		}
		
		return flag;
	}
}
