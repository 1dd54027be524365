using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class GameTests
{
    static Player player { get { return GameController.Instance.player; } }
    static ItemManager items { get { return ItemManager.Instance; } }

    static void Touch(string tag, Component touching)
    {
        touching.gameObject.tag = tag;
        player.gameObject.SendMessage("OnTriggerEnter2D", touching.GetComponent<Collider2D>());
    }

    static Trap Trap(Bullet.TYPE type)
    {
        Trap trap = Scenes.Add<Trap>("Trap");
        trap.gameObject.AddComponent<BoxCollider2D>();
        trap.type = type;
        return trap;
    }

    // Lets every drop timer run out, then drops at that position.
    static Item Drop(Vector3 position)
    {
        Host.Run(30f);
        items.DropItem(position);
        return Object.FindObjectOfType<Item>();
    }

    [Fact]
    public void RoundStartsAtTheStartPointWithFullLife()
    {
        Fresh.Load(2, ("character", 2), ("upgrade_5", 2));
        Assert.Equal(390f, player.maxLife, 3);
        Assert.Equal(player.maxLife, player.life);
        Assert.True(player.IsAlive());
        Assert.Equal(GameController.STATE.eBTL, GameController.Instance.state);
        Assert.Equal(GameController.Instance.startPoint.position, player.localTrans.position);
    }

    [Fact]
    public void PadMovesThePlayerSlowedOnATrapAndStoppedAtTheEdge()
    {
        Fresh.Load(2);
        GameObject pad = GameController.Instance.movePad.gameObject;
        pad.SendMessage("OnPress", true);
        pad.SendMessage("OnDrag", new Vector2(3f, 0f));
        Host.Run(1f);
        Assert.Equal(2f, player.localTrans.position.x, 3);
        Assert.Equal(player.localTrans.position + new Vector3(0f, -0.48f, -10f), Camera.main.transform.position);
        Trap slow = Trap(Bullet.TYPE.SLOW);
        Touch("SlowTrap", slow);
        Host.Run(1f);
        Assert.Equal(2f + (29 * 0.4f + 1) / 30, player.localTrans.position.x, 3);
        player.gameObject.SendMessage("OnTriggerExit2D", slow.GetComponent<Collider2D>());
        Host.Run(5f);
        Assert.Equal(new Vector3(5f, 1f), player.localTrans.position);
        pad.SendMessage("OnPress", false);
        Host.Run(1f);
        Assert.Equal(5f, player.localTrans.position.x);
    }

    [Fact]
    public void PlayerSpinsWithATurnSoundEachFullTurn()
    {
        Fresh.Load(2);
        string log = Fresh.Log(() => Host.Run(1f));
        Assert.Equal(360f - 31 * 30f % 360f, player.localTrans.rotation.eulerAngles.z, 1);
        Assert.Equal(2, Regex.Matches(log, "PC_turn").Count);
    }

    [Fact]
    public void EnemyTouchDamagesPerSecondOnlyInBattleUntilDeath()
    {
        Fresh.Load(2);
        Enemy enemy = Scenes.Add<Enemy>("Enemy");
        enemy.gameObject.AddComponent<BoxCollider2D>();
        enemy.atk = 30f;
        Touch("Enemy", enemy);
        Host.Run(1f);
        Assert.Equal(120f, player.life, 2);
        Assert.Equal(0.4f, player.GetComponent<SpriteRenderer>().color.g);
        Assert.True(EffectManager.Instance.hitEffect.activeSelf);
        GameController.Instance.state = GameController.STATE.ePOL;
        Host.Run(1f);
        GameController.Instance.state = GameController.STATE.eBTL;
        player.gameObject.SendMessage("OnTriggerExit2D", enemy.GetComponent<Collider2D>());
        Host.Run(1f);
        Assert.Equal(120f, player.life, 2);
        enemy.atk = 1000f;
        Touch("Enemy", enemy);
        Host.Run(1f);
        Assert.Equal(0f, player.life);
        Assert.False(player.IsAlive());
        Assert.True(player.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("death"));
    }

    [Fact]
    public void PoisonDrainsAFifthOfMaxLifeEachSecondExceptForCharacterTwo()
    {
        Fresh.Load(2);
        Touch("PoisonTrap", Trap(Bullet.TYPE.POISON));
        Host.Run(1f);
        Assert.Equal(120f, player.life, 2);
        Fresh.Load(2, ("character", 2));
        Touch("PoisonTrap", Trap(Bullet.TYPE.POISON));
        Host.Run(1f);
        Assert.Equal(300f, player.life);
    }

    [Fact]
    public void DropTakesOnlyAnOwnedItem()
    {
        Fresh.Load(2);
        Assert.Null(Drop(Vector3.zero));
        SecurePlayerPrefs.SetInt("upgrade_3", 1);
        items.DropItem(new Vector3(3f, 3f));
        Item magnet = Object.FindObjectOfType<Item>();
        Assert.Equal(Item.TYPE.MAGNET, magnet.type);
        Assert.Equal(new Vector3(3f, 3f), magnet.transform.localPosition);
    }

    [Fact]
    public void FieldItemAnimatesFadesAndGoesAfterThreeSeconds()
    {
        Fresh.Load(2, ("upgrade_0", 1));
        Item item = Drop(new Vector3(-3f, -3f));
        SpriteRenderer sprite = item.GetComponent<SpriteRenderer>();
        Host.Run(0.1f);
        Assert.Same(item.sprites[3], sprite.sprite);
        Host.Run(2.8f);
        Assert.InRange(sprite.color.a, 0.3f, 0.9f);
        Host.Run(0.2f);
        Assert.False(item.gameObject.activeSelf);
    }

    [Fact]
    public void PickedUpPowerCountsDownInItsSlot()
    {
        Fresh.Load(2, ("upgrade_0", 1));
        Drop(player.localTrans.localPosition);
        Host.Run(0.1f);
        Transform slot = items.activeItem.GetChildList()[0];
        Assert.True(slot.gameObject.activeSelf);
        Assert.Equal("10s", slot.GetComponentInChildren<UILabel>().text);
        Assert.True(items.powerSpriteRenderer.gameObject.activeSelf);
        Assert.Equal(2, player.GetDamage());
        Host.Run(10f);
        Assert.False(slot.gameObject.activeSelf);
        Assert.Equal(1, player.GetDamage());
    }

    [Fact]
    public void KeyOneHealsByTheHealthEffectUpToMaxLife()
    {
        Fresh.Load(2, ("upgrade_4", 3));
        player.life = 100f;
        Host.Frame(Fresh.Step, KeyCode.Alpha1);
        Assert.Equal(121f, player.life, 3);
        player.life = 140f;
        Host.Frame(Fresh.Step, KeyCode.Alpha1);
        Assert.Equal(150f, player.life);
    }

    [Fact]
    public void EffectsFollowLevelAndActiveTime()
    {
        Fresh.Load(2, ("upgrade_1", 3), ("upgrade_4", 3), ("upgrade_5", 2));
        Assert.Equal(1f, items.GetItemEffect(Item.TYPE.MOVE_SPEED));
        Assert.Equal(0f, items.GetItemEffect(Item.TYPE.POWER));
        Assert.Equal(0.05f, items.GetItemEffect(Item.TYPE.MAGNET));
        Assert.Equal(0.14f, items.GetItemEffect(Item.TYPE.HEALTH), 4);
        Assert.Equal(1.3f, items.GetItemEffect(Item.TYPE.MAX_HP), 4);
        items.GetItem(Item.TYPE.MOVE_SPEED);
        items.GetItem(Item.TYPE.MAGNET);
        Assert.Equal(1.6f, items.GetItemEffect(Item.TYPE.MOVE_SPEED), 4);
        Assert.Equal(0.35f, items.GetItemEffect(Item.TYPE.MAGNET), 4);
        Assert.Equal(1f, items.GetItemEffect(Item.TYPE.SPIN_SPEED));
    }

    [Fact]
    public void DescriptionsTimesAndCostsCountLevelZeroAsOne()
    {
        PlayerPrefs.DeleteAll();
        Assert.Equal(15f, ItemManager.GetItemEffectDesc(Item.TYPE.MAX_HP));
        Assert.Equal(0f, ItemManager.GetItemEffectDesc(Item.TYPE.POWER));
        Assert.Equal(10f, ItemManager.GetItemEffectTime(Item.TYPE.POWER));
        Assert.Equal(300, ItemManager.GetItemCost(Item.TYPE.POWER));
        Assert.Equal(500, ItemManager.GetItemCost(Item.TYPE.MAX_HP));
        PlayerPrefs.SetInt("upgrade_3", 2);
        PlayerPrefs.SetInt("upgrade_2", 6);
        Assert.Equal(0.58f, ItemManager.GetItemEffectDesc(Item.TYPE.MAGNET), 4);
        Assert.Equal(1200, ItemManager.GetItemCost(Item.TYPE.MAGNET));
        Assert.Equal(1.75f, ItemManager.GetItemEffectDesc(Item.TYPE.SPIN_SPEED), 4);
        Assert.Equal(20f, ItemManager.GetItemEffectTime(Item.TYPE.SPIN_SPEED));
    }
}
