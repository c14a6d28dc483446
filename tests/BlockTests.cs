/*
 * Checks the stage blocks: a Block laying copies of its tile and sizing its BoxCollider from its
 * length, the crumbling Block_Hole, the jump pad and the Block_Prop platform. Lay builds one Block
 * in a fresh scene and calls OnValidate itself, while the other tests build Scene_1 through Play,
 * put the player on a block and count frames.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class BlockTests
{
    private static Block Lay(int length, bool portrait = false)
    {
        Engine.Reset("Blocks");
        GameObject tile = new GameObject("Tile");
        tile.SetActive(false);
        Block block = (Block)new GameObject("Block").AddComponent(typeof(BoxCollider)).gameObject.AddComponent(typeof(Block));
        block._obj = tile;
        block._portrait = portrait;
        block._blockLength = length;
        block.OnValidate();
        return block;
    }

    private static Transform[] Tiles(Block block)
    {
        // Skip(1) drops the first Transform found, the block's own, so only the laid tiles remain.
        return block.GetComponentsInChildren<Transform>().Skip(1).ToArray();
    }

    [Fact]
    public void BlockLaysOutItsTilesInARowAndSizesItsCollider()
    {
        Block block = Lay(4);
        Assert.Equal(new[] { 1f, 2f, 3f }, Tiles(block).Select(t => t.localPosition.x));
        BoxCollider box = block.GetComponent<BoxCollider>();
        Assert.Equal(4f, box.size.x);
        // Four cells run from the block at x 0 to the last tile at 3, so the collider centres at
        // their midpoint, 1.5.
        Assert.Equal(1.5f, box.center.x);
        Assert.True(box.enabled);
    }

    [Fact]
    public void BlockLengthRulesNegativePortraitZeroAndUnchanged()
    {
        Block block = Lay(-3);
        Assert.Equal(new[] { -1f, -2f }, Tiles(block).Select(t => t.localPosition.x));
        // A negative length lays tiles toward −x, and the centre sits midway between 0 and the
        // last tile, −2.
        Assert.Equal(-1f, block.GetComponent<BoxCollider>().center.x);
        Transform first = Tiles(block)[0];
        block.OnValidate();
        Assert.Same(first, Tiles(block)[0]);

        block = Lay(3, true);
        Assert.Equal(new[] { 1f, 2f }, Tiles(block).Select(t => t.localPosition.y));
        Assert.Equal(3f, block.GetComponent<BoxCollider>().size.y);
        // Standing, the test expects half the length, 3 / 2 = 1.5, on y.
        Assert.Equal(1.5f, block.GetComponent<BoxCollider>().center.y);

        block._blockLength = 0;
        block.OnValidate();
        Assert.Empty(Tiles(block));
        Assert.False(block.GetComponent<BoxCollider>().enabled);
    }

    [Fact]
    public void CrumblingBlockVanishesSixtyFramesAfterALandingAndComesBack()
    {
        Play.Stage();
        BoxCollider hole = Play.Find<BoxCollider>("Block_Hole");
        Play.Put(12f, 0.5f);
        Play.Frames(59);
        Assert.True(hole.enabled);
        Play.Frames(1);
        // Sixty frames after the landing the collider and renderer both go off, and sixty more
        // bring the collider back.
        Assert.False(hole.enabled);
        Assert.False(hole.GetComponent<Renderer>().enabled);
        Play.Frames(59);
        Assert.False(hole.enabled);
        Play.Frames(1);
        Assert.True(hole.enabled);
    }

    [Fact]
    public void CrumblingBlockSteppedOffStaysAndATriggerTouchDropsItAtOnce()
    {
        Play.Stage();
        BoxCollider hole = Play.Find<BoxCollider>("Block_Hole");
        Play.Put(12f, 0.5f);
        Play.Frames(30);
        Play.Put(0f, 0.5f);
        // Stepping off after 30 frames keeps the block past the 60 frames a landing alone takes,
        // so only the trigger call drops it.
        Play.Frames(40);
        Assert.True(hole.enabled);
        hole.GetComponent<Block_Hole>().OnTriggerEnter(Play.Player.GetComponent<BoxCollider>());
        Assert.False(hole.enabled);
    }

    [Fact]
    public void JumpPadSetsTheUpwardSpeedToItsPower()
    {
        Play.Stage();
        Play.Put(14f, 0.5f);
        Play.Frames(1);
        Assert.Equal(10f, Play.Velocity.y);
    }

    [Fact]
    public void PlatformDropsThePlayerStandingOnItWhenSIsPressedAndComesBack()
    {
        Play.Stage();
        BoxCollider[] platform = Play.Find<Block_Prop>("Block_Prop").GetComponents<BoxCollider>();
        Play.Frames(5, "s");
        Assert.True(platform[0].enabled);
        Play.Put(17f, 3.5f);
        Play.Frames(5);
        // One frame of s while standing at y 3.5 turns off both colliders; the player falls below
        // 3 within 30 frames, and both colliders come back 60 frames after the press.
        Play.Frames(1, "s");
        Assert.False(platform[0].enabled || platform[1].enabled);
        Play.Frames(30);
        Assert.True(Play.Player.transform.position.y < 3f);
        Play.Frames(30);
        Assert.True(platform[0].enabled && platform[1].enabled);
    }

    [Fact]
    public void PlatformVanishesWhenThePlayerTouchesTheTriggerUnderIt()
    {
        Play.Stage();
        Play.Put(16f, 1f);
        Play.Frames(1);
        Assert.False(Play.Find<Block_Prop>("Block_Prop").GetComponent<BoxCollider>().enabled);
    }
}
