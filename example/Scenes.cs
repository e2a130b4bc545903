using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The scenes and prefabs that the Unity editor would hold: "start" with the start screen and the
/// tally, "main" with the camera, the level, the win screen and their prefabs.
/// </summary>
public static class Scenes
{
    /// <summary>Registers the scenes and opens "start".</summary>
    public static void Start()
    {
        Engine.scenes["start"] = () =>
        {
            new GameObject("start screen").AddComponent<StartScreen>();
            new GameObject("game save").AddComponent<GameSave>();
        };
        Engine.scenes["main"] = MainScene;
        Engine.Boot("start");
    }

    static void MainScene()
    {
        var camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.transform.position = new Vector3(0, 1, -4);
        camera.AddComponent<Camera>().orthographicSize = 4;
        camera.AddComponent<GameScript>().player = Player();

        var level = new GameObject("level").AddComponent<LevelGeneratorScript>();
        level.chair = Prefab("chair");
        level.chair_2 = Prefab("chair_2");
        level.table = Prefab("table");
        level.background = Prefab("background");
        level.floor = Prefab("floor");
        level.kingchair_1 = Throne("kingchair_1");
        level.kingchair_2 = Throne("kingchair_2");
        level.collider_prefab = Prefab("collider", "floor");
        level.collider_prefab.AddComponent<BoxCollider2D>();
        level.weapons = new List<GameObject> { Item<MeeleWapeon>("drumstick"), Item<RangedWapeon>("cup") };
        level.bgWidth = 20;

        var win = new GameObject("win controller").AddComponent<WinController>();
        win.canvas = new GameObject("win canvas");
        win.canvas.AddComponent<StartScreen>();
        win.redWins = Child(win.canvas, "RED WINS");
        win.blueWins = Child(win.canvas, "BLUE WINS");
        win.redWinsText = Child(win.canvas, "red count").AddComponent<Text>();
        win.blueWinsText = Child(win.canvas, "blue count").AddComponent<Text>();
    }

    static GameObject Prefab(string name, string tag = "Untagged") => Engine.Prefab(new GameObject(name) { tag = tag });

    static GameObject Child(GameObject parent, string name, float x = 0, float y = 0)
    {
        var child = new GameObject(name);
        child.transform.parent = parent.transform;
        child.transform.localPosition = new Vector3(x, y, 0);
        return child;
    }

    static void Box(GameObject gameObject, float width, float height, float y, bool trigger)
    {
        var box = gameObject.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        box.offset = new Vector2(0, y);
        box.isTrigger = trigger;
    }

    static GameObject Throne(string name)
    {
        var throne = Prefab(name, "king");
        Box(throne, 1, 2, 0, true);
        return throne;
    }

    static GameObject Item<T>(string name) where T : ItemScript
    {
        var item = Prefab(name, "item");
        item.AddComponent<T>();
        item.AddComponent<Rigidbody2D>();
        Box(item, 0.5f, 0.5f, 0, false);
        return item;
    }

    /// <summary>Feet at y = 0; the art faces left, so the hand is on the left.</summary>
    static GameObject Player()
    {
        var player = Prefab("player", "player");
        Box(player, 0.8f, 1.8f, 0.9f, true);
        player.AddComponent<PlayerScript>();
        var visuals = player.AddComponent<PlayerVisuals>();
        visuals.player1Color = new Color(0.8f, 0.1f, 0.1f);
        visuals.player2Color = new Color(0.1f, 0.2f, 0.8f);
        visuals.skinColorMin = new Color(0.45f, 0.3f, 0.2f);
        visuals.skinColorMax = new Color(1f, 0.85f, 0.7f);
        visuals.hairColors = new List<Color> { new(0.1f, 0.1f, 0.1f), new(0.5f, 0.3f, 0.1f), new(0.9f, 0.8f, 0.4f), new(0.7f, 0.2f, 0.1f) };
        visuals.LegColor = new Color(0.3f, 0.2f, 0.1f);
        visuals.legs = Child(player, "legs", 0, 0.4f).AddComponent<SpriteRenderer>();
        visuals.legsAnimator = visuals.legs.gameObject.AddComponent<Animator>();
        visuals.skin = Child(player, "skin", 0, 1.5f).AddComponent<SpriteRenderer>();
        visuals.hair = Child(player, "hair", 0, 1.7f).AddComponent<SpriteRenderer>();
        visuals.torso = Child(player, "torso", 0, 1f).AddComponent<SpriteRenderer>();
        visuals.torsoAnimator = visuals.torso.gameObject.AddComponent<Animator>();
        visuals.hand = Child(player, "hand", -0.5f, 0.8f);
        return player;
    }
}
