/*
 * Builds both scenes with constructors and AddComponent, filling the fields that the game's
 * scripts expect, and keeps handles to the built objects in static fields for Program and the
 * tests. Each Engine.LoadScene empties the scene except objects marked DontDestroyOnLoad. Handles
 * kept from the menu therefore refer to objects no longer in the scene once Game runs. Run
 * advances time only in whole steps.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the menu and game scenes in code, as the engine would load them, and runs frames.
/// </summary>
public static class Scenes
{
    public const float step = 0.02f;
    public static GameObject[] players;
    public static GameObject rateUs, mainMenu, spawn, oneWay;
    public static SoundsSettings sound;
    public static ShopElement[] cards;
    public static PlatformController[] platforms;

    public static void Run(float seconds)
    {
        // t is summed in floats, so a long span may get one frame more than seconds / step;
        // Run(step) always makes exactly one frame.
        for (float t = 0; t < seconds; t += step)
            Engine.Frame(step);
    }

    public static void Menu()
    {
        Engine.LoadScene();
        players = new GameObject[2];
        for (int i = 0; i < players.Length; i++)
        {
            var hero = players[i] = new GameObject("Hero" + i) { tag = "Player" };
            hero.AddComponent<SpriteRenderer>();
            hero.AddComponent<Rigidbody2D>();
            hero.AddComponent<AudioSource>();
            var holder = hero.AddComponent<PlayerHolder>();
            holder.trigger = hero.AddComponent<BoxCollider2D>();
            // Trail becomes child 0 and Owl child 1 of the hero; the tests reach the owl through
            // GetChild(1).
            holder.trail = Child("Trail", hero, false);
            holder.owl = Child("Owl", hero, false);
            // Taking the hero out of the scene leaves it as a prefab: Engine.Frame never starts or
            // updates it, and only the copies made by Instantiate take part in the game.
            GameObject.Destroy(hero);
        }
        var shopObject = new GameObject("Shop") { tag = "GameController" };
        rateUs = new GameObject("RateUs");
        rateUs.SetActive(false);
        mainMenu = new GameObject("MainMenu");
        var shop = shopObject.AddComponent<ShopController>();
        shop.players = players;
        shop.rateUsWindow = rateUs;
        shop.mainMenu = mainMenu;
        shop.activeStar = new Sprite();
        shop.stars = new Image[5];
        for (int i = 0; i < shop.stars.Length; i++)
            shop.stars[i] = Child("Star" + i, rateUs, true).AddComponent<Image>();
        sound = new GameObject("SoundButton").AddComponent<SoundsSettings>();
        sound.soundText = Child("Label", sound.gameObject, true).AddComponent<Text>();
        cards = new ShopElement[2];
        for (int id = 0; id < cards.Length; id++)
        {
            var card = cards[id] = new GameObject("Card" + id).AddComponent<ShopElement>();
            card.id = id;
            // Card0 costs 0 and Card1 costs 50, and the cost is also the label's text.
            card.cost = id * 50;
            card.text = Child("Text", card.gameObject, true);
            card.text.AddComponent<Text>().text = card.cost.ToString();
            card.coin = Child("Coin", card.gameObject, true);
            card.disco = Child("Disco", card.gameObject, false);
            card.anim = card.gameObject.AddComponent<Animator>();
        }
    }

    /// <summary>
    /// Needs the menu scene to have run a frame, as ShopController keeps the chosen player.
    /// </summary>
    public static void Game()
    {
        Engine.LoadScene();
        var camera = new GameObject("Main Camera").AddComponent<CameraController>();
        camera.transform.position = new Vector3(0, 0, -10);
        camera.gameOverWindows = new GameObject("GameOver");
        camera.gameOverWindows.SetActive(false);
        // These are the four columns; the ray test expects a moved platform to end up on one of
        // them.
        new GameObject("GameController").AddComponent<GameController>().mass = new[] { -2f, -1f, 1f, 2f };
        new GameObject("ObjectsController").AddComponent<ObjectsController>();
        spawn = new GameObject("SpawnPoint");
        // One unit above platform 0, which sits at y -4.
        spawn.transform.position = new Vector3(0, -3, 0);
        spawn.AddComponent<SpawnPlayer>();
        new GameObject("PlayerController").AddComponent<PlayerController>();
        // Still, up and down, side to side, breaking (above the num 1 platform) and crumbling.
        var spots = new[] { new Vector3(0, -4, 0), new Vector3(0, 1, 0), new Vector3(0, 5, 0), new Vector3(0, 3, 0), new Vector3(2, 7, 0) };
        platforms = new PlatformController[spots.Length];
        for (int num = 0; num < spots.Length; num++)
            platforms[num] = Platform("Platform" + num, num, 2, spots[num], null);
        oneWay = new GameObject("OneWay") { tag = "Platform" };
        oneWay.transform.position = new Vector3(-2, 9, 0);
        oneWay.AddComponent<BoxCollider2D>().size = new Vector2(1.5f, 0.3f);
        // Above (k 1) becomes child 0 and Below (k 0) child 1, in this order. Both use num 0,
        // under the parent whose collider the tests see them switch.
        Platform("Above", 0, 1, new Vector3(-2, 9.5f, 0), oneWay.transform);
        Platform("Below", 0, 0, new Vector3(-2, 8.5f, 0), oneWay.transform);
    }

    static PlatformController Platform(string name, int num, int k, Vector3 position, Transform parent)
    {
        var platform = new GameObject(name) { tag = "Platform" };
        // The parent is set first, so the position that follows is taken as a world position; the
        // parent setter keeps the world position it finds.
        platform.transform.parent = parent;
        platform.transform.position = position;
        platform.AddComponent<SpriteRenderer>();
        platform.AddComponent<AudioSource>();
        // Only the breaking and crumbling platforms get a box, so among these platforms only they
        // and the one-way parent can be met by Physics2D.Raycast.
        if (num >= 3)
            platform.AddComponent<BoxCollider2D>().size = new Vector2(1.5f, 0.3f);
        var controller = platform.AddComponent<PlatformController>();
        controller.num = num;
        controller.k = k;
        controller.brownCrash = new Sprite();
        return controller;
    }

    static GameObject Child(string name, GameObject parent, bool active)
    {
        var child = new GameObject(name);
        child.transform.parent = parent.transform;
        child.SetActive(active);
        return child;
    }
}
