/*
 * Checks that Scene_Init fills the player's HP only on its first run and sets the gauge's x scale
 * to the HP fraction. The test clears Common's private _initFlag by reflection so that the first
 * run counts, and it builds the HPGauge with its Gauge child by hand.
 */
using System.Reflection;
using UnityEngine;
using Xunit;

public class SceneStartTests
{
    [Fact]
    public void SceneInitFillsHpOncePerRunAndShowsTheGaugeFull()
    {
        typeof(Common).GetField("_initFlag", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
        Common.playerHp = 0;
        Engine.Reset("Scene_1");
        GameObject gauge = new GameObject("Gauge");
        gauge.transform.parent = new GameObject("PlayerHPGauge").transform;
        gauge.transform.parent.gameObject.AddComponent(typeof(HPGauge));
        gauge.transform.localScale = new Vector3(0f, 1f, 1f);
        new GameObject("Scene").AddComponent(typeof(Scene_Init));

        Engine.Frame();
        Assert.Equal(Common.playerMaxhp, Common.playerHp);
        Assert.Equal(1f, gauge.transform.localScale.x);

        Common.playerHp = 40;
        new GameObject("Scene").AddComponent(typeof(Scene_Init));
        Engine.Frame();
        Assert.Equal(40, Common.playerHp);
        Assert.Equal(0.4f, gauge.transform.localScale.x, 3);
    }
}
