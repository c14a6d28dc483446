/*
 * Shows one cell of a texture sheet on an effect's material. It takes the cell and grid size from
 * inspector fields each frame and sends scale and offset to the material only when they change.
 * Its animation mode fires an Animator trigger only when the name changes, as in StageCharacter,
 * but it has no movement, flipping or ground check.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class StageCharacterEffect : MonoBehaviour
{
	public float offsetX;
	public float offsetY;
	public float lengthX = 1;
	public float lengthY = 1;
	
	public Material[] materials;
	
	/// <summary>
	/// These start at -1, so the first Update sends both scale and offset.
	/// </summary>
	private int _saveLengthX = -1;
	private int _saveLengthY = -1;
	private int _saveOffsetX = -1;
	private int _saveOffsetY = -1;
	
	private Vector2 _offset = new Vector2();
	private Vector2 _scale = new Vector2();
	
	private Material _material;
	private Animator _animator;
	private string _animationMode = string.Empty;
	private Hashtable _animatorHash = new Hashtable();
	
	public virtual void Start()
	{
		_material = GetComponent<Renderer>().material;
		_animator = GetComponent<Animator>();
	}

	public virtual void Update()
	{
		setTextureOffsetNums( (int)offsetX, (int)offsetY, (int)lengthX, (int)lengthY );
	}

	public virtual void setMaterial(int num)
	{
		if(materials.Length > 0 && num >= 0 && num < materials.Length)
		{
			GetComponent<Renderer>().material = materials[num];
			_material = GetComponent<Renderer>().material;
		}
	}

	public virtual void setTextureOffsetNums(int x, int y, int lengthX, int lengthY)
	{
		// A length of 0 gives infinite scale.
		if(_saveLengthX != lengthX || _saveLengthY != lengthY)
		{
			_saveLengthX = lengthX;
			_saveLengthY = lengthY;
			
			_scale.x = 1f/lengthX;
			_scale.y = 1f/lengthY;
			
			_material.SetTextureScale("_MainTex",_scale);
			// The offset depends on the scale, so it is sent again too.
			_saveOffsetX = -1;
		}
		
		if(_saveOffsetX != x || _saveOffsetY != y)
		{
			_saveOffsetX = x;
			_saveOffsetY = y;
			
			_offset.x = _scale.x * x;
			_offset.y = _scale.y * y;
			// Rows count from the top: with lengthY 4 and y 1, the offset y is 1 - 0.25 - 0.25 =
			// 0.5.
			_offset.y = 1 - _offset.y - _scale.y;
			
			_material.SetTextureOffset("_MainTex",_offset);
		}
	}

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
}
