/*
 * Drives the menu and game scenes as a scripted player and prints what each screen shows after
 * every step. Main registers the scene builders, loads the menu, and watches rewarded ads until
 * enough coins are saved. It then calls the menu's character, buy and upgrade handlers, starts
 * play, drags the pad, drops an item and touches an enemy. Each action is followed by frames run
 * through Host, so Start and Update fire between actions. Print reads the menu widgets, or the
 * player and item slots once the menu scene is gone.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Starts the game as the engine would and plays it as a person: taps, a drag, a pick-up, a hit.
/// Prints what the screen shows after each step.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Scenes.Register();
        UnityEngine.Random.InitState(11);
        SceneManager.LoadScene(1);
        // Run(0.5f) gives CeilToInt(15 - 0.001) = 15 frames; Start fires on the first of them.
        Host.Run(0.5f);
        Print("menu");

        UIController ui = UIController.Instance;
        // The coin total has to cover both the character fare and the move-speed upgrade cost
        // before the next steps; one 1/30 s frame follows each ad.
        while (SecurePlayerPrefs.GetInt("coinAmount", 0) < UIController.OPEN_CHARACTER_FARE + ItemManager.GetItemCost(Item.TYPE.MOVE_SPEED))
        {
            ui.ShowRewardedAd();
            Host.Frame(1f / 30f);
        }
        Print("rewarded videos watched");
        ui.NextCharacter();
        Host.Run(0.5f);
        Print("next character");
        ui.BuyCharacter();
        Host.Run(3f);
        Print("character bought");
        // Indexing by the enum value works because Scenes builds upgradeItem in enum order, with
        // card i at index i.
        ui.upgradeItem[(int)Item.TYPE.MOVE_SPEED].Upgrade();
        Host.Run(0.1f);
        Print("move speed upgraded");

        ui.Play();
        Host.Run(0.5f);
        Print("game");
        GameObject pad = GameController.Instance.movePad.gameObject;
        // Pressing clears the accumulated drag, and OnDrag with (0, 20) normalizes it to direction
        // (0, 1); the release press zeroes direction again.
        pad.SendMessage("OnPress", true);
        pad.SendMessage("OnDrag", new Vector2(0f, 20f));
        Host.Run(1f);
        pad.SendMessage("OnPress", false);
        Print("pad dragged up for 1 s");

        Player player = GameController.Instance.player;
        // The loop keeps running 1 s and asking for a drop at the player's position until an Item
        // is found in the scene.
        while (UnityEngine.Object.FindObjectOfType<Item>() == null)
        {
            Host.Run(1f);
            ItemManager.Instance.DropItem(player.localTrans.localPosition);
        }
        Print("item dropped at the player");
        Host.Frame(1f / 30f);
        Print("item picked up");

        Collider2D enemy = Scenes.Add<BoxCollider2D>("Enemy");
        enemy.gameObject.tag = "Enemy";
        enemy.gameObject.AddComponent<Enemy>().atk = 30f;
        // The stubs have no physics, so the contact is delivered by hand as the OnTriggerEnter2D
        // message, with the collider as its argument.
        player.gameObject.SendMessage("OnTriggerEnter2D", enemy);
        Host.Run(1f);
        Print("enemy touching for 1 s");
    }

    static void Print(string step)
    {
        Console.WriteLine("== " + step);
        UIController ui = UIController.Instance;
        // Instance looks the controller up on each call, so after the game scene loads it is null
        // and the player branch prints instead.
        if (ui != null)
        {
            GameObject[] buttons = { ui.playBtn, ui.buyBtn, ui.moreBtn, ui.shareBtn };
            Console.WriteLine("coins {0} | {1} | buttons: {2}{3}", ui.coinLabel.text, ui.charNameLabel.text,
                string.Join(" ", buttons.Where(button => button.activeSelf).Select(button => button.name)), ui.adBtn.isEnabled ? " ad" : "");
            foreach (UIUpgradeItem item in ui.upgradeItem)
                Console.WriteLine("  {0} {1} cost {2} {3} | {4}", item.subjectLabel.text, item.levelLabel.text, item.costLabel.text,
                    item.buyBtn.activeSelf ? "buy" : "more", item.descLabel.text);
            Console.WriteLine("shop: " + string.Join(" ", ui.shopPriceLabel.Select(label => label.text)));
        }
        else
        {
            Player player = GameController.Instance.player;
            Console.WriteLine("life {0:F1}/{1:F1} | position {2} | items: {3}", player.life, player.maxLife, player.localTrans.position,
                string.Join(" ", ItemManager.Instance.activeItem.GetChildList().Where(slot => slot.gameObject.activeSelf)
                    .Select(slot => slot.name + " " + slot.GetComponentInChildren<UILabel>().text)));
        }
    }
}
