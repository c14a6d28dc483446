/*
 * An empty scene component that only holds the static value 222 in _test.
 */
using UnityEngine;

[System.Serializable]
public class Scene_2 : MonoBehaviour
{
	[System.NonSerialized]
	public static int _test = 222;
	
	public virtual void Start()
	{
	}
}
