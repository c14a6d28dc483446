/*
 * Checks the view scripts: the camera following the player, the billboards, sprite-sheet cells,
 * material and animation-mode switching, and the effect copies. Most tests reset the engine to a
 * bare scene and add the components by hand, so each script runs alone on its first Engine.Frame.
 * The camera test builds Scene_1 without the first frame that Play.Stage would run.
 */
using UnityEngine;
using Xunit;

public class ViewTests
{
    [Fact]
    public void CameraFollowsThePlayersXAtItsOffsetAndItsHeightAboveTwoAndAHalfUntilFrozen()
    {
        Common.playerHp = Common.playerMaxhp;
        Stage.Build("Scene_1");
        Transform camera = GameObject.Find("Main Camera").transform;
        camera.position = new Vector3(1f, 1.5f, -10f);
        // With the camera at 1 and the player at 2, moving the player to 5 brings the camera to 4,
        // so the x offset of −1 is kept.
        Play.Put(2f, 0.5f);
        Play.Frames(1);
        Play.Put(5f, 0.5f);
        Play.Frames(1);
        Assert.Equal(4f, camera.position.x, 2);
        Assert.Equal(1.5f, camera.position.y);
        // The camera's height does not follow a player at 0.5, but it reaches about 3.5 for a
        // player at 4.
        Play.Put(5f, 4f);
        Play.Frames(1);
        Assert.Equal(3.5f, camera.position.y, 1);
        camera.GetComponent<CameraControl>().setMoveFlag(false);
        Play.Put(0f, 0.5f);
        Play.Frames(1);
        Assert.Equal(4f, camera.position.x, 2);
    }

    [Fact]
    public void BillboardsCopyTheCameraRotationOrOnlyItsY()
    {
        Engine.Reset("Billboards");
        GameObject camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.AddComponent(typeof(Camera));
        camera.transform.rotation = new Quaternion(0.1f, 0.2f, 0.3f, 0.9f);
        Transform full = new GameObject("Full").AddComponent(typeof(BillboardTransform)).transform;
        Transform onlyY = new GameObject("OnlyY").AddComponent(typeof(BillboardTransformY)).transform;
        Engine.Frame();
        Assert.Equal(camera.transform.rotation, full.rotation);
        // The y-only billboard is expected to take the camera's y component, 0.2, with x and z at
        // 0 and w at 1.
        Assert.Equal(new Quaternion(0f, 0.2f, 0f, 1f), onlyY.rotation);
    }

    [Fact]
    public void SpriteSheetCellsAreChosenByOffsetAndLengthWithRowsFromTheTop()
    {
        Engine.Reset("Sprites");
        GameObject sprite = new GameObject("Sprite");
        sprite.AddComponent(typeof(Renderer));
        sprite.AddComponent(typeof(Animator));
        StageCharacter character = (StageCharacter)sprite.AddComponent(typeof(StageCharacter));
        // Each cell is 1 / length of the sheet, so 4 by 2 gives a scale of 0.25 by 0.5. The x
        // offset is offsetX / lengthX, 1 / 4 = 0.25, and rows count from the top, so the y offset
        // is 1 − (offsetY + 1) / lengthY = 1 − 2 / 2 = 0.
        character.offsetX = 1f;
        character.offsetY = 1f;
        character.lengthX = 4f;
        character.lengthY = 2f;
        StageCharacterEffect effect = (StageCharacterEffect)new GameObject("Effect").AddComponent(typeof(Renderer)).gameObject.AddComponent(typeof(StageCharacterEffect));
        effect.offsetY = 1f;
        effect.lengthY = 4f;
        ParticleSetting particle = (ParticleSetting)new GameObject("Particle").AddComponent(typeof(Renderer)).gameObject.AddComponent(typeof(ParticleSetting));
        // With no offset set, the particle takes the first row, giving a y offset of 1 − 1 / 4 =
        // 0.75.
        particle.lengthX = 2f;
        particle.lengthY = 4f;
        Engine.Frame();
        Material material = sprite.GetComponent<Renderer>().material;
        Assert.Equal(new Vector2 { x = 0.25f, y = 0.5f }, material.GetTextureScale("_MainTex"));
        Assert.Equal(new Vector2 { x = 0.25f, y = 0f }, material.GetTextureOffset("_MainTex"));
        Assert.Equal(0.5f, effect.GetComponent<Renderer>().material.GetTextureOffset("_MainTex").y);
        Assert.Equal(new Vector2 { x = 0f, y = 0.75f }, particle.GetComponent<Renderer>().material.GetTextureOffset("_MainTex"));
        // New lengths apply on the next frame: 1 − 2 / 4 = 0.5 for the character and 1 − 2 / 2 = 0
        // for the effect.
        character.lengthY = 4f;
        effect.lengthY = 2f;
        Engine.Frame();
        Assert.Equal(new Vector2 { x = 0.25f, y = 0.5f }, material.GetTextureOffset("_MainTex"));
        Assert.Equal(0f, effect.GetComponent<Renderer>().material.GetTextureOffset("_MainTex").y);
    }

    [Fact]
    public void MaterialsSwapWithinRangeAndModesFireATriggerOnlyOnAChange()
    {
        Engine.Reset("Sprites");
        GameObject sprite = new GameObject("Sprite");
        Renderer renderer = (Renderer)sprite.AddComponent(typeof(Renderer));
        Animator animator = (Animator)sprite.AddComponent(typeof(Animator));
        StageCharacter character = (StageCharacter)sprite.AddComponent(typeof(StageCharacter));
        character.materials = new[] { new Material(), new Material() };
        GameObject shown = new GameObject("Shown");
        shown.transform.parent = sprite.transform;
        animator.AddClip("Attack", 0.1f, shown, null);
        Engine.Frame();
        // setMaterial(2) is out of range for two materials, so the renderer keeps materials[1].
        character.setMaterial(1);
        character.setMaterial(2);
        Assert.Same(character.materials[1], renderer.material);
        character.setAnimationMode("Attack");
        // The 0.1-second clip ends within the ten frames and hides its child. Setting the same
        // mode again fires no trigger, and only after resetAnimationMode does the trigger fire and
        // show the child again.
        Play.Frames(10);
        character.setAnimationMode("Attack");
        Assert.False(shown.activeSelf);
        character.resetAnimationMode();
        character.setAnimationMode("Attack");
        Assert.True(shown.activeSelf);
    }

    [Fact]
    public void EffectsPlaceACopyAtXYThatPlaysItsAnimationAndTestMovesUpSlowing()
    {
        Engine.Reset("Effects");
        GameObject prefab = new GameObject("Effect");
        prefab.AddComponent(typeof(Animator));
        prefab.AddComponent(typeof(Effect));
        prefab.SetActive(false);
        EffectControl control = (EffectControl)new GameObject("EffectControl").AddComponent(typeof(EffectControl));
        control._effect = prefab;
        // A true third argument is expected to give the copy an x scale of −1.
        Assert.Equal(-1f, control.setEffect(0f, 0f, true).transform.localScale.x);
        Object.Destroy(GameObject.Find("Effect"));
        control.bom(2f, 3f);
        GameObject copy = GameObject.Find("Effect");
        Assert.Equal(new Vector3(2f, 3f, 0f), copy.transform.position);
        Assert.True(copy.GetComponent<Animator>().GetBool("Bom"));
        Assert.False(prefab.GetComponent<Animator>().GetBool("Bom"));
        Object.Destroy(copy);
        control.jump(0f, 0f);
        control.itemGet(0f, 0f);
        // The prefab is inactive, so Find returns a copy: first the jump copy, and then the
        // itemGet copy once the first has been destroyed.
        Assert.True(GameObject.Find("Effect").GetComponent<Animator>().GetBool("Jump"));
        Object.Destroy(GameObject.Find("Effect"));
        Assert.True(GameObject.Find("Effect").GetComponent<Animator>().GetBool("ItemGet"));
        Object.Destroy(GameObject.Find("Effect"));
        control.test(0f, 0f);
        Transform moving = GameObject.Find("Effect").transform;
        // test moves the copy up by 0.2 in the first frame and 0.18 in the second, ending at 0.38,
        // with x unchanged.
        Engine.Frame();
        Assert.Equal(0.2f, moving.position.y, 4);
        Assert.Equal(0f, moving.position.x, 4);
        Engine.Frame();
        Assert.Equal(0.38f, moving.position.y, 4);
    }
}
