/*
 * Checks the player's walking, jumping, attacking, falling respawn and damage in Scene_1, through
 * keys held for counted frames: d and a walk, m jumps and k attacks. Results are read from
 * StageCharacter's speed and animation mode, the Rigidbody's velocity, the transform and
 * Common.playerHp.
 */
using UnityEngine;
using Xunit;

public class PlayerTests
{
    [Fact]
    public void WalkAcceleratesToItsLimitFacesTheWayAndDecaysToWait()
    {
        Play.Stage();
        Play.Frames(30);
        // Speed rises by 0.2 a frame, capped at 3; once d is released it drops from 3 to 2.7 in
        // one frame and reaches 0 within 60 frames.
        Play.Frames(1, "d");
        Assert.Equal(0.2f, Play.Character.speedXYZ.x, 3);
        Assert.Equal("Move", Play.Character.getAnimationMode());
        Play.Frames(20, "d");
        Assert.Equal(3f, Play.Character.speedXYZ.x);
        Assert.Equal(1f, Play.Player.transform.localScale.x);
        Play.Frames(1);
        Assert.Equal(2.7f, Play.Character.speedXYZ.x, 3);
        Play.Frames(60);
        Assert.Equal(0f, Play.Character.speedXYZ.x);
        Assert.Equal("Wait", Play.Character.getAnimationMode());
        Play.Frames(20, "a");
        Assert.Equal(-3f, Play.Character.speedXYZ.x);
        Assert.Equal(-1f, Play.Player.transform.localScale.x);
    }

    [Fact]
    public void JumpSetsSixOncePerPressOnlyOnTheGround()
    {
        Play.Stage();
        Play.Put(0f, 0.8f);
        Play.Frames(1, "m");
        Assert.True(Play.Velocity.y < 6f, "no jump 0.3 above the floor");
        Play.Frames(30);
        Play.Frames(1, "m");
        Assert.Equal(6f, Play.Velocity.y);
        Play.Frames(5, "m");
        Assert.Equal("Jump", Play.Character.getAnimationMode());
        Play.Frames(80, "m");
        Assert.Equal(0.5f, Play.Player.transform.position.y, 2);
        Assert.Equal("Wait", Play.Character.getAnimationMode());
        // Holding m through the fall and landing gives no further jump; a frame without m and then
        // a fresh press jumps again.
        Play.Frames(1);
        Play.Frames(1, "m");
        Assert.Equal(6f, Play.Velocity.y);
    }

    [Fact]
    public void AttackShowsTheHitboxThatHurtsTheEnemyUntilTheClipEnds()
    {
        Play.Stage();
        Play.Put(2.6f, 0.5f);
        GameObject hitbox = Play.Player.transform.Find("AttackHitbox").gameObject;
        Play.Frames(2, "k");
        Assert.Equal("Attack", Play.Character.getAnimationMode());
        Assert.True(hitbox.activeSelf);
        Assert.Equal("Damage", Play.Find<StageCharacter>("Enemy").getAnimationMode());
        Play.Frames(30);
        Assert.False(hitbox.activeSelf);
        Assert.Equal("Wait", Play.Character.getAnimationMode());
    }

    [Fact]
    public void FallingBelowMinusFourRespawnsPushedUpAndHurt()
    {
        Play.Stage();
        Play.Put(30f, -4.5f);
        Play.Frames(1);
        Assert.Equal(0f, Play.Player.transform.position.x);
        Assert.Equal(1f, Play.Player.transform.position.y);
        Assert.True(Play.Velocity.y > 9f);
        Assert.Equal(90, Common.playerHp);
    }

    [Fact]
    public void DamageTakesTenIgnoresInputUntilTheClipEndsAndShrinksTheGaugeFromFull()
    {
        Play.Stage();
        Play.Player.GetComponent<Player>().damage();
        Assert.Equal(90, Common.playerHp);
        Assert.Equal("Damage", Play.Character.getAnimationMode());
        Transform gauge = GameObject.Find("Gauge").transform;
        // While the Damage clip plays, d is ignored and the speed stays 0. Meanwhile the gauge
        // eases toward 0.9 by 0.01 a frame, reaching 0.99 after one frame and 0.9 after ten.
        Play.Frames(1, "d");
        Assert.Equal(0f, Play.Character.speedXYZ.x);
        Assert.Equal(0.99f, gauge.localScale.x, 3);
        Play.Frames(9, "d");
        Assert.Equal(0.9f, gauge.localScale.x, 3);
        Play.Frames(20, "d");
        Assert.True(Play.Character.speedXYZ.x > 0f, "input again after the Damage clip");
        // From 5 HP, a hit of 10 is expected to leave 0, not −5, while the gauge still reads 0.9
        // five frames later.
        Common.playerHp = 5;
        Play.Player.GetComponent<Player>().damage();
        Play.Frames(5);
        Assert.Equal(0, Common.playerHp);
        Assert.Equal(0.9f, gauge.localScale.x, 3);
    }
}
