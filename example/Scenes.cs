/*
 * Builds the menu (scene 1) and the game (scene 2) in code and fills the fields their scripts
 * read. Register hands both builders to Host, so SceneManager.LoadScene can run them. Menu wires
 * UIController to its panels, labels, buttons, three character cards and six upgrade cards. Game
 * makes item prefabs, the walkable polygon, GameController with its player and pad, and the effect
 * and item managers. Program also uses Node and Add to create objects during play.
 */
using System.Linq;
using UnityEngine;

/// <summary>
/// The two scenes as Unity would load them: scene 1 the menu, scene 2 the game, each object with
/// the fields its scripts read.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// There are six entries, so Menu builds six upgrade cards, and entry i becomes card i's
    /// description.
    /// </summary>
    static readonly string[] descriptions =
    {
        "Power +1 for {0}s", "Move speed {0}% for {1}s", "Spin speed {0}% for {1}s",
        "Magnet for {0}s", "Heals {0}% of max life", "Max life {0}"
    };

    /// <summary>
    /// This must run before the first LoadScene, because Host.Load looks the builder up by number;
    /// an unregistered number such as 0 throws KeyNotFoundException.
    /// </summary>
    public static void Register()
    {
        Host.scenes[1] = Menu;
        Host.scenes[2] = Game;
    }

    /// <summary>
    /// With no parent given, the object is left at the top level.
    /// </summary>
    public static GameObject Node(string name, Transform parent = null)
    {
        GameObject node = new GameObject(name);
        node.transform.SetParent(parent);
        return node;
    }

    public static T Add<T>(string name, Transform parent = null) where T : Component, new()
    {
        return Node(name, parent).AddComponent<T>();
    }

    static UILabel Label(string name, Transform parent, string text = "")
    {
        UILabel label = Add<UILabel>(name, parent);
        label.text = text;
        return label;
    }

    /// <summary>
    /// Unlike a plain Node, a button made here gets a child label named "Label", so buy and more
    /// have one while play and share do not.
    /// </summary>
    static GameObject Button(string name, Transform parent)
    {
        GameObject button = Node(name, parent);
        Label("Label", button.transform);
        return button;
    }

    /// <summary>
    /// Only the count matters; each sprite is an empty object.
    /// </summary>
    static Sprite[] Sprites(int count)
    {
        return Enumerable.Range(0, count).Select(i => new Sprite()).ToArray();
    }

    static void Menu()
    {
        UIController ui = Add<UIController>("UI Root");
        Transform root = ui.transform;
        ui.topGroup = Node("Top", root).transform;
        ui.topGroup.localPosition = new Vector3(0f, 200f);
        ui.mainPanel = Node("Main", root);
        ui.upgradePanel = Node("Upgrade", root);
        ui.upgradePanel.transform.localPosition = new Vector3(300f, 0f);
        ui.shopPanel = Node("Shop", root);
        ui.shopPanel.transform.localPosition = new Vector3(0f, -600f);
        // PlayForward on this tween jumps the panel to its to field, which is left at zero, so the
        // shop moves from (0, -600) straight to the origin.
        ui.shopPanel.AddComponent<TweenPosition>();
        ui.introAnimator = Add<Animator>("Intro", root);
        ui.introAnimator.gameObject.AddComponent<BoxCollider2D>();
        ui.openCharAnimator = Add<Animator>("OpenCharacter", root);
        ui.coinLabel = Label("Coins", ui.topGroup);
        ui.shopCoinLabel = Label("Coins", Add<UITable>("CoinTable", ui.shopPanel.transform).transform);
        // There are four price labels, one per ShopItem node, as many as the billing stub's coin
        // packs.
        ui.shopPriceLabel = Enumerable.Range(0, 4).Select(i => Label("Price", Node("ShopItem" + i, ui.shopPanel.transform).transform)).ToArray();

        Transform main = ui.mainPanel.transform;
        string[] names = { "Spinner", "Dasher", "Tank" };
        ui.charItem = new UICharacterItem[names.Length];
        // Card i's index is the i in the character_i key that Shift reads to show the lock. Each
        // card starts inactive until shifted in.
        for (int i = 0; i < names.Length; ++i)
        {
            ui.charItem[i] = Add<UICharacterItem>("Character" + i, main);
            ui.charItem[i].index = i;
            ui.charItem[i].characterName = names[i];
            ui.charItem[i].lockImage = Node("Lock", ui.charItem[i].transform);
            ui.charItem[i].gameObject.SetActive(false);
        }
        ui.charNamePanel = Add<UIPanel>("NamePanel", main);
        ui.charNameLabel = Label("Name", ui.charNamePanel.transform);
        ui.shareBtn = Node("share", main);
        ui.playBtn = Node("play", main);
        ui.buyBtn = Button("buy", main);
        ui.moreBtn = Button("more", main);
        ui.adBtn = Add<UIButton>("ad", main);

        ui.upgradeItem = new UIUpgradeItem[descriptions.Length];
        for (int i = 0; i < descriptions.Length; ++i)
        {
            UIUpgradeItem item = ui.upgradeItem[i] = Add<UIUpgradeItem>("Upgrade" + i, ui.upgradePanel.transform);
            Transform card = item.transform;
            item.index = i;
            item.upgradeBtn = Add<UIButton>("Button", card);
            item.icon = Add<UISprite>("Icon", card);
            item.levelLabel = Label("Level", card);
            item.maxIcon = Node("Max", card);
            item.subjectLabel = Label("Subject", card, ((Item.TYPE)i).ToString());
            item.descLabel = Label("Description", card, descriptions[i]);
            item.levelBar = Add<UIProgressBar>("Bar", card);
            item.buyBtn = Node("Buy", card);
            // The cost text sits in a table under the Buy node; Program prints it from costLabel.
            item.costLabel = Label("Cost", Add<UITable>("Table", item.buyBtn.transform).transform);
            item.moreBtn = Node("More", card);
            item.moreCostLabel = Label("Cost", Add<UITable>("Table", item.moreBtn.transform).transform);
        }
    }

    static void Game()
    {
        // Five prefabs item_0 to item_4 are built with type i. Register takes each out of
        // Host.roots, so frames never Start or Update them.
        for (int i = 0; i < 5; ++i)
        {
            Item item = Add<Item>("item_" + i);
            item.gameObject.AddComponent<SpriteRenderer>();
            item.type = (Item.TYPE)i;
            item.sprites = Sprites(4);
            Resources.Register("object/item_" + i, item.gameObject);
        }

        Add<Camera>("Main Camera");
        // The walkable area is the square from -5 to 5, so the start point (1, 1) lies inside it
        // for PointIsValid.
        Add<PolyNav2D>("PolyNav").points = new[] { new Vector2(-5f, -5f), new Vector2(5f, -5f), new Vector2(5f, 5f), new Vector2(-5f, 5f) };

        // GameController.Start passes startPoint to player.Reset, so it has to be set here before
        // the first frame.
        GameController game = Add<GameController>("GameController");
        game.startPoint = Node("StartPoint").transform;
        game.startPoint.localPosition = new Vector3(1f, 1f);
        game.movePad = Add<MovePad>("MovePad");
        game.player = Add<Player>("Player");
        game.player.gameObject.AddComponent<SpriteRenderer>();
        game.player.gameObject.AddComponent<Animator>();
        Node("Body", game.player.transform);
        Node("Weapon", game.player.transform);

        GameObject hitEffect = Node("Hit");
        // The hit effect starts hidden; EffectManager.HitEffect moves it and switches it on.
        hitEffect.SetActive(false);
        Add<EffectManager>("EffectManager").hitEffect = hitEffect;

        ItemManager items = Add<ItemManager>("ItemManager");
        Add<SpriteRenderer>("GetItem", items.transform).gameObject.AddComponent<Animator>();
        items.itemSprites = Sprites(5);
        items.powerEffectSprites = Sprites(4);
        items.moveEffectSprites = Sprites(4);
        items.spinEffectSprites = Sprites(4);
        items.magnetEffectSprites = Sprites(4);
        items.powerSpriteRenderer = Add<SpriteRenderer>("PowerEffect");
        items.moveSpriteRenderer = Add<SpriteRenderer>("MoveEffect");
        items.spinSpriteRenderer = Add<SpriteRenderer>("SpinEffect");
        items.magnetSpriteRenderer = Add<SpriteRenderer>("MagnetEffect");
        items.activeItem = Add<UIGrid>("ActiveItems");
        // This builds four slots, named by types 0 to 3, each with a Time label; Print shows the
        // active ones with that label's text.
        for (int i = 0; i < 4; ++i)
            Label("Time", Node(((Item.TYPE)i).ToString(), items.activeItem.transform).transform);
    }
}
