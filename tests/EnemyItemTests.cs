/*
 * Checks the enemy's touch damage, the player's attacks on it and the healing item, all in Scene_1
 * through Play. Each touch or hit is a trigger entry, made by moving the player or by calling
 * OnTriggerEnter directly. The effects are read from Common.playerHp, the dialogue Text and the HP
 * gauge's scale.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class EnemyItemTests
{
    [Fact]
    public void EnemyHurtsOnTouchAndDiesAfterTenHits()
    {
        Play.Stage();
        Play.Put(3f, 0.5f);
        Play.Frames(1);
        Assert.Equal(90, Common.playerHp);
        Play.Put(2.6f, 0.5f);
        // Holding k next to the enemy keeps attacking it; it still exists after 230 frames and is
        // gone by 260.
        Play.Frames(230, "k");
        Assert.False(GameObject.Find("Enemy") == null);
        Play.Frames(30, "k");
        Assert.True(GameObject.Find("Enemy") == null);
    }

    [Fact]
    public void EnemyNeitherHurtsNorIsHurtForTenFramesAfterAHitThenWaits()
    {
        Play.Stage();
        Enemy enemy = Play.Find<Enemy>("Enemy");
        Collider body = Play.Player.GetComponent<BoxCollider>();
        enemy.OnTriggerEnter(Play.Player.transform.Find("AttackHitbox").GetComponent<BoxCollider>());
        Assert.Equal("Damage", enemy.GetComponent<StageCharacter>().getAnimationMode());
        Play.Frames(9);
        enemy.OnTriggerEnter(body);
        Assert.Equal(100, Common.playerHp);
        Play.Frames(1);
        enemy.OnTriggerEnter(body);
        Assert.Equal(90, Common.playerHp);
        Play.Frames(30);
        Assert.Equal("Wait", enemy.GetComponent<StageCharacter>().getAnimationMode());
    }

    [Fact]
    public void ItemHealsTypesItsTextUpdatesTheGaugeAndGoes()
    {
        Play.Stage();
        Common.playerHp = 70;
        Play.Put(6f, 0.5f);
        Play.Frames(1);
        Assert.Equal(80, Common.playerHp);
        Assert.True(GameObject.Find("Item") == null);
        Play.Frames(60);
        Assert.Equal("HP +10", Play.Find<Text>("Text").text);
        // Healed to 80 of 100, the gauge's x scale is expected at 0.8 once 60 frames have passed.
        Assert.Equal(0.8f, GameObject.Find("Gauge").transform.localScale.x, 3);
    }

    [Fact]
    public void ItemWithEmptyTextHealsNoHigherThanTheMaximumAndTypesNothing()
    {
        Play.Stage();
        Common.playerHp = 95;
        Item item = Play.Find<Item>("Item");
        // An empty text still heals, but only up to the maximum of 100 from 95, and leaves the
        // dialogue text empty.
        item._text = string.Empty;
        item.OnTriggerEnter(Play.Player.GetComponent<BoxCollider>());
        Play.Frames(60);
        Assert.Equal(100, Common.playerHp);
        Assert.Equal(string.Empty, Play.Find<Text>("Text").text);
    }
}
