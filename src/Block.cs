/*
 * Builds a row or column of identical tiles in the editor and sizes one BoxCollider to cover them.
 * OnValidate calls setBoxColliderSize. That method compares the inspector values with the last
 * applied ones and with the current child count. Only on a mismatch does it destroy every child,
 * resize and recenter the collider, and instantiate _obj once for each extra tile. The root object
 * counts as the first tile at local position zero, and tiles stand on y = 0. The sign of
 * _blockLength picks the direction of growth, and _portrait picks vertical instead of horizontal.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class Block : MonoBehaviour
{
    /// <summary>
    /// Prefab cloned for every tile after the first.
    /// </summary>
    public GameObject _obj;

    public bool _lock;

    /// <summary>
    /// When true, tiles stack along local y instead of local x.
    /// </summary>
    public bool _portrait;

    /// <summary>
    /// Signed tile count. Its magnitude is the number of tiles including this object, and a
    /// negative value grows the block toward negative x or y.
    /// </summary>
    public int _blockLength;

    /// <summary>
    /// Last _portrait and _blockLength that were applied, so a rebuild happens only after one of
    /// them changes.
    /// </summary>
    private bool _savePortrait;

    private int _saveBlockLength;

    public Block()
    {
        _blockLength = 1;
        _saveBlockLength = 1;
    }

    /// <summary>
    /// Unity calls this in the editor when the script loads or an inspector value changes, which
    /// keeps tiles and collider in step with edits.
    /// </summary>
    public virtual void OnValidate()
    {
        setBoxColliderSize();
    }

    public virtual void setBoxColliderSize()
    {
        // The result includes this object's own Transform at index 0, so tileCount is 1 plus the
        // number of child transforms.
        Transform[] tiles = transform.GetComponentsInChildren<Transform>();
        int tileCount = Extensions.get_length(tiles);
        int length = Mathf.Abs(_blockLength);
        // For example, _blockLength 3 with two children gives tileCount 3 and no rebuild; deleting
        // one child by hand gives 2 and forces a rebuild.
        if (_blockLength != _saveBlockLength || length != tileCount || _portrait != _savePortrait)
        {
            _savePortrait = _portrait;
            _saveBlockLength = _blockLength;
            BoxCollider component = (BoxCollider)GetComponent(typeof(BoxCollider));
            // Starts at 1 to keep this object and remove every descendant; DestroyImmediate is
            // used because delayed Destroy cannot be called in edit mode.
            for (int i = 1; i < tileCount; i++)
            {
                UnityEngine.Object.DestroyImmediate(tiles[i].gameObject);
            }
            if (length > 1)
            {
                if (!_portrait)
                {
                    // Horizontal layout. For _blockLength 3 the collider is 3 wide and centered at
                    // x 1, spanning -0.5 to 2.5 over tiles at 0, 1 and 2. It is 1 high and
                    // centered at y 0.5, so it sits on y = 0.
                    Vector3 size = component.size;
                    size.x = _blockLength;
                    component.size = size;
                    Vector3 center = component.center;
                    center.x = 0.5f * (_blockLength - 1);
                    component.center = center;
                    Vector3 size2 = component.size;
                    size2.y = 1f;
                    component.size = size2;
                    Vector3 center2 = component.center;
                    center2.y = 0.5f;
                    component.center = center2;
                }
                else
                {
                    // Vertical layout. For _blockLength 3 the collider is 1 wide at x 0 and 3
                    // high; the center is 1 here and 1.5 after the extra half unit below, so it
                    // spans y 0 to 3.
                    Vector3 size3 = component.size;
                    size3.x = 1f;
                    component.size = size3;
                    Vector3 center3 = component.center;
                    center3.x = 0f;
                    component.center = center3;
                    Vector3 size4 = component.size;
                    size4.y = _blockLength;
                    component.size = size4;
                    Vector3 center4 = component.center;
                    center4.y = 0.5f * (_blockLength - 1);
                    component.center = center4;
                    // This check is always true inside the length > 1 branch, so the extra half
                    // unit is always added.
                    if (length > 1)
                    {
                        Vector3 center5 = component.center;
                        center5.y = center5.y + 0.5f;
                        component.center = center5;
                    }
                }
                component.enabled = true;
                int direction = 1;
                // A negative length lays the tiles out in the negative direction, and direction
                // flips their offsets.
                if (_blockLength < 0)
                {
                    direction = -1;
                    // Inside this branch any negative length is at most -2, and the shift corrects
                    // the center computed above. For -3 horizontal, 0.5 * (-4) = -2 plus 1 gives
                    // -1, the middle of tiles at 0, -1 and -2. For -3 vertical, -2 + 0.5 + 1 gives
                    // -0.5, covering y -2 to 1.
                    if (_blockLength < -1)
                    {
                        if (!_portrait)
                        {
                            Vector3 center7 = component.center;
                            center7.x = center7.x + 1f;
                            component.center = center7;
                        }
                        else
                        {
                            Vector3 center8 = component.center;
                            center8.y = center8.y + 1f;
                            component.center = center8;
                        }
                    }
                }
                // Tile j goes j units from this object along the chosen axis with the other axis
                // zeroed; z keeps whatever the clone has after parenting.
                for (int j = 1; j < length; j++)
                {
                    GameObject gameObject = (GameObject)UnityEngine.Object.Instantiate(_obj);
                    // Parenting makes the clone a child, so the next validation counts it and a
                    // rebuild destroys it.
                    gameObject.transform.parent = transform;
                    if (!_portrait)
                    {
                        Vector3 localPosition = gameObject.transform.localPosition;
                        localPosition.x = direction * j;
                        gameObject.transform.localPosition = localPosition;
                        Vector3 localPosition2 = gameObject.transform.localPosition;
                        localPosition2.y = 0f;
                        gameObject.transform.localPosition = localPosition2;
                    }
                    else
                    {
                        Vector3 localPosition3 = gameObject.transform.localPosition;
                        localPosition3.x = 0f;
                        gameObject.transform.localPosition = localPosition3;
                        Vector3 localPosition4 = gameObject.transform.localPosition;
                        localPosition4.y = direction * j;
                        gameObject.transform.localPosition = localPosition4;
                    }
                    gameObject.isStatic = true;
                }
            }
            else if (length < 1)
            {
                // Zero length: every child is already gone and the collider is switched off,
                // leaving this object with no collision.
                component.enabled = false;
            }
            else
            {
                // Single tile: a 1 by 1 collider centered at (0, 0.5), matching the root tile
                // alone.
                Vector3 size5 = component.size;
                size5.x = 1f;
                component.size = size5;
                Vector3 center9 = component.center;
                center9.x = 0f;
                component.center = center9;
                Vector3 size6 = component.size;
                size6.y = 1f;
                component.size = size6;
                Vector3 center10 = component.center;
                center10.y = 0.5f;
                component.center = center10;
                component.enabled = true;
            }
        }
    }
}
