/*
 * Spawns effects from the _effect prefab at a world position and fires one animation on each. Each
 * helper clones the prefab through setEffect and calls the matching Effect method on the clone.
 */
using System;
using UnityEngine;

[Serializable]
public class EffectControl : MonoBehaviour
{
    public GameObject _effect;

    private Vector3 _vector3;

    public EffectControl()
    {
        _vector3 = new Vector3(0f, 0f, 0f);
    }

    /// <summary>
    /// Only x and y are set, so z comes from the prefab. reverse mirrors the effect by setting x
    /// scale to exactly -1 rather than negating the prefab's scale.
    /// </summary>
    public virtual GameObject setEffect(float x, float y, bool reverse)
    {
        GameObject gameObject = (GameObject)UnityEngine.Object.Instantiate(_effect);
        Vector3 position = gameObject.transform.position;
        position.x = x;
        gameObject.transform.position = position;
        Vector3 position2 = gameObject.transform.position;
        position2.y = y;
        gameObject.transform.position = position2;
        if (reverse)
        {
            Vector3 localScale = gameObject.transform.localScale;
            localScale.x = -1;
            gameObject.transform.localScale = localScale;
        }
        return gameObject;
    }

    public virtual void bom(float x, float y)
    {
        ((Effect)setEffect(x, y, false).GetComponent(typeof(Effect))).bom();
    }

    public virtual void jump(float x, float y)
    {
        ((Effect)setEffect(x, y, false).GetComponent(typeof(Effect))).jump();
    }

    public virtual void itemGet(float x, float y)
    {
        ((Effect)setEffect(x, y, false).GetComponent(typeof(Effect))).itemGet();
    }

    /// <summary>
    /// Starts the moving test effect heading straight up, at 90 degrees.
    /// </summary>
    public virtual void test(float x, float y)
    {
        ((Effect)setEffect(x, y, false).GetComponent(typeof(Effect))).test(90f);
    }
}
