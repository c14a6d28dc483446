/*
 * Once at start, sets this renderer's material to show a single cell of a texture sheet split into
 * lengthX by lengthY cells, with cell (offsetX, offsetY) counting rows from the top.
 */
using UnityEngine;

[System.Serializable]
public class ParticleSetting : MonoBehaviour
{
	public float offsetX;
	public float offsetY;
	public float lengthX = 1;
	public float lengthY = 1;
	
	public virtual void Start()
	{
		if(offsetX<0 && offsetY<0 && lengthX<0 && lengthY<0)
			return;
		
		Material material = GetComponent<Renderer>().material;
		Vector2 offset = new Vector2();
		Vector2 scale = new Vector2();
		
		scale.x = 1/lengthX;
		scale.y = 1/lengthY;
		
		material.SetTextureScale("_MainTex",scale);
		offset.x = scale.x * offsetX;
		offset.y = scale.y * offsetY;
		// Flips the row so it counts from the top: with lengthY 4 and offsetY 0, y = 1 - 0 - 0.25
		// = 0.75.
		offset.y = 1 - offset.y - scale.y;
		material.SetTextureOffset("_MainTex",offset);
	}

	public virtual void OnValidate()
	{
	}
}
