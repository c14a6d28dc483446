/*
 * Checks the event zones of Scene_1: the one-shot event zone, the dialogue zone and the warp zone.
 * Each test moves the player into a zone with Play.Put and counts frames. It then reads the
 * camera, the dialogue Text, the active scene or the fade Image.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class EventTests
{
    [Fact]
    public void EventZoneDrawnInRedLinesFiresOnceFreezingTheCameraAndTypingARedLine()
    {
        Play.Stage();
        GameObject zone = GameObject.Find("EventZone");
        Assert.Equal(MeshTopology.LineStrip, zone.GetComponent<MeshFilter>().mesh.GetTopology(0));
        Assert.Equal(new Color(1f, 0f, 0f), zone.GetComponent<MeshRenderer>().material.color);
        Play.Put(20f, 0.5f);
        Play.Frames(1);
        Assert.False(zone.activeSelf);
        Play.Put(5f, 0.5f);
        Play.Frames(100);
        // After the event the camera stays at x 0 even though the player stands at 5.
        Assert.Equal(0f, GameObject.Find("Main Camera").transform.position.x);
        Text text = Play.Find<Text>("Text");
        Assert.Equal(11, text.text.Length);
        Assert.Equal(new Color(1f, 0f, 0f), text.color);
    }

    [Fact]
    public void DialogueZoneShowsItsLinesTwoSecondsApart()
    {
        Play.Stage();
        Text text = Play.Find<Text>("Text");
        GameObject zone = GameObject.Find("SerifZone");
        Play.Put(9f, 0.5f);
        Play.Frames(45);
        Assert.Equal("Hello.", text.text);
        Play.Frames(95);
        Assert.Equal("Hello.", text.text);
        Play.Frames(70);
        Assert.Equal("Mind the hole.", text.text);
        Play.Put(5f, 0.5f);
        Play.Frames(250);
        // Once the zone is re-enabled, entering it starts its lines again from the first.
        zone.SetActive(true);
        Play.Put(9f, 0.5f);
        Play.Frames(45);
        Assert.Equal("Hello.", text.text);
    }

    [Fact]
    public void WarpZoneStopsThePlayerAndLoadsTheSceneOnceTheFadeCovers()
    {
        Play.Stage();
        Play.Player.GetComponent<StageCharacter>().speedXYZ.x = 3f;
        Play.Put(23f, 0.5f);
        Play.Frames(1);
        // Touching the warp zone zeroes the player's x speed; the scene changes between 49 and 54
        // frames later, and no WarpZone is found afterwards.
        Assert.Equal(0f, Play.Character.speedXYZ.x);
        Play.Frames(48);
        Assert.Equal("Scene_1", SceneManager.GetActiveScene().name);
        Play.Frames(5);
        Assert.Equal("Scene_2", SceneManager.GetActiveScene().name);
        Assert.Null(GameObject.Find("WarpZone"));
    }

    [Fact]
    public void WarpZoneWithNoSceneNameDoesNothing()
    {
        Play.Stage();
        Play.Find<HitWarpEvent>("WarpZone")._warpSceneName = string.Empty;
        Play.Put(23f, 0.5f);
        Play.Frames(80, "a");
        Assert.Equal("Scene_1", SceneManager.GetActiveScene().name);
        // With no scene name, holding a keeps the full walking speed of −3, and the fade stays
        // clear.
        Assert.Equal(-3f, Play.Character.speedXYZ.x);
        Assert.Equal(0f, Play.Find<Image>("Fade").color.a);
    }
}
