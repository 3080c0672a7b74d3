// Plays the Unity scene's part: builds the game's objects in code under one inactive root and
// assigns every inspector field that the scripts read, as the scene file would. A field takes the
// object named after it (or its component of the field's type); an array field takes the objects
// named after it with 0, 1, ... behind; a sprite or clip field gets a blank placeholder named
// after it. Fields with no object of their name are assigned at the end.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Scene
{
    /// <summary>
    /// Maps each name to the last object made with it. The coins share one name, so only the last
    /// coin remains here.
    /// </summary>
    static readonly Dictionary<string, GameObject> named = new Dictionary<string, GameObject>();

    /// <summary>Builds the scene, activates it (Awake and OnEnable for all) and runs the first frame.</summary>
    public static void Load()
    {
        // Host.Load activates the root (Awake and OnEnable), and the single Step then runs Start
        // and the first Update.
        Host.Load(Build());
        Host.Step();
    }

    public static GameObject Build()
    {
        // Clearing first stops a second Build from resolving fields to objects from an earlier
        // scene.
        named.Clear();
        var root = new GameObject("Scene");
        // The root stays inactive while every field below is assigned. Awake then runs only when
        // Host.Load activates it, after the fields are set.
        root.SetActive(false);

        var canvas = Make("mainCanvas", root, true, typeof(Canvas));
        var mainMenu = Make("_MainMenu", canvas, false);
        Texts(mainMenu, "mainMenuTextCoins", "total_Coins_Text_MainMenu", "Total_Coins", "Total_GamesPlayed",
            "TotalDistanceCovered", "HighestScoreText", "BestDistanceText", "highestCoinsText");
        Make("_SoundImage", mainMenu, true, typeof(Image));
        Make("mainMenuItems", mainMenu);
        for (int i = 0; i < 2; i++)
        {
            // TransitionMove records its start position in Awake, so these local positions become
            // its start. For i = 1 it starts at (0, -100, 0) and slides to its target at (200,
            // -100, 0).
            Make("allAnimators" + i, mainMenu, true, typeof(TransitionMove)).transform.localPosition = new Vector3(0, -100 * i, 0);
            Make("allAnimatorsTarget" + i, mainMenu).transform.localPosition = new Vector3(200, -100 * i, 0);
        }

        var hud = Make("_HudMenu", canvas);
        Texts(hud, "ScoreTextHud", "CoinsTextHud", "DistanceTextHud", "DistancePopUp", "BestScoreText", "objectiveText");
        Make("powerUpText", hud, false, typeof(Text));
        Make("_InPanel", hud).transform.localPosition = new Vector3(0, 300, 0);
        Make("_OutPanel", hud).transform.localPosition = new Vector3(0, 600, 0);
        // DistancePopUp starts at the same height as _OutPanel.
        named["DistancePopUp"].transform.localPosition = new Vector3(0, 600, 0);
        for (int i = 0; i < 4; i++)
        {
            // The bar positions step down 60 at a time: y is 200, 140, 80 and 20 for i = 0 to 3.
            Make("barPos" + i, hud).transform.localPosition = new Vector3(-300, 200 - 60 * i, 0);
            var bar = Make("powerUp" + i, hud);
            // Each fillBar is a child of its powerUp object and starts empty.
            Make("fillBar" + i, bar, true, typeof(Image)).GetComponent<Image>().fillAmount = 0;
        }
        Make("fillBarImage", hud, true, typeof(Image)).GetComponent<Image>().fillAmount = 0;
        Make("BarCompleted", hud, false, typeof(Image));
        Make("handCue", hud, false);

        var gameOver = Make("_GameOver", canvas, false);
        Texts(gameOver, "scoreText_GO", "Distancetext_GO", "Coins_Text_GO", "HighScoreGO");
        Make("DeathImage", gameOver, true, typeof(Image));
        var upgradeStore = Make("_UpgradeStore", canvas, false);
        foreach (var bar in new[] { "fireBar", "MagnetBar", "ShieldBar", "DoubleCoinsBar" })
            Make(bar, upgradeStore, true, typeof(Image)).GetComponent<Image>().fillAmount = 0;
        foreach (var screen in new[] { "_PauseMenu", "_Store", "_ExitPanel", "_ShowObjPanel" })
            Make(screen, canvas, false);
        var tutorial = Make("tutorialPanel", canvas, false);
        Make("hintText", tutorial, true, typeof(Text));
        Make("countDownText", canvas, false, typeof(Text));
        var bonusPanel = Make("BonusPanel", canvas, false, typeof(BonusPanel_ViewPresenter));
        for (int i = 0; i < 5; i++)
        {
            var button = Make("BonusButton" + i, bonusPanel, true, typeof(Button), typeof(BonusButton));
            // While a button is not interactable, the click command refuses it.
            button.GetComponent<Button>().interactable = false;
            Make("BonusButton" + i + "Text", button, true, typeof(Text));
        }
        Make("_coinShowerParticles", bonusPanel, false);

        Make("_GameManager", root, true, typeof(_GameManager));
        Make("_ScoreManager", root, true, typeof(_ScoreManager));
        var sound = Make("_SoundManager", root, true, typeof(_SoundManager));
        foreach (var source in new[] { "_audioSource", "BG_Source", "TickAudioSource" })
            Make(source, sound, true, typeof(AudioSource));
        foreach (var manager in new[] { typeof(_StoreManagers), typeof(_DataManager), typeof(DataManager), typeof(PathManager),
            typeof(PathTurn), typeof(Timer), typeof(ObjectiveManager), typeof(TutorialManager), typeof(DailyBonusManager), typeof(_EventManager) })
            Make(manager.Name, root, true, manager);
        Make("googleanalytic", root, true, typeof(GoogleAnalyticsV4));
        Make("mainCamera", root);
        Make("_CheckPoint", root, true, typeof(Gizmo));
        for (int i = 0; i < 3; i++)
        {
            var part = Make("parts" + i, root);
            // The parts lie 50 apart along z at 0, 50 and 100, and each holds two coins at local z
            // 10 and 30.
            part.transform.localPosition = new Vector3(0, 0, 50 * i);
            for (int j = 0; j < 2; j++)
            {
                var coin = Make("coin", part, true, typeof(Collider));
                coin.tag = "coin";
                coin.transform.localPosition = new Vector3(0, 0, 20 * j + 10);
            }
        }

        // Player is built inactive, so its scripts get Awake only when something activates it.
        var player = Make("Player", root, false, typeof(CharacterController), typeof(Animator), typeof(Rigidbody),
            typeof(Collider), typeof(_PlayerMovement), typeof(_Player_PickUps));
        player.tag = "Player";
        foreach (var visual in new[] { "shieldPrefab", "magnetBar", "MagnetWall", "magnetGameObject", "_BoosterPrefab", "_Coin_Picker" })
            Make(visual, player, false);
        Make("COM", player, true, typeof(Gizmo));
        var movement = player.GetComponent<_PlayerMovement>();
        movement.forwardSpeed = 40;
        movement.jumpSpeed = 1000;
        movement.gravity = 10000; // a jump lands after 0.2 s, when its Jump flag clears

        // Objects whose name was later taken by another object in named are not visited, so among
        // the coins only the last one's scripts are assigned.
        foreach (var go in named.Values.ToArray())
            foreach (var script in go.GetComponents<MonoBehaviour>())
                Assign(script);
        // No object matches these fields by name, so they are set after the loop. _bonusButtonList
        // would otherwise stay the empty array that Assign gave it, and target would stay null.
        named["_GameManager"].GetComponent<_GameManager>().PlayerInput = movement;
        named["DailyBonusManager"].GetComponent<DailyBonusManager>()._bonusPanel = bonusPanel.GetComponent<BonusPanel_ViewPresenter>();
        bonusPanel.GetComponent<BonusPanel_ViewPresenter>()._bonusButtonList =
            Enumerable.Range(0, 5).Select(i => named["BonusButton" + i].GetComponent<BonusButton>()).ToArray();
        for (int i = 0; i < 2; i++)
            named["allAnimators" + i].GetComponent<TransitionMove>().target = named["allAnimatorsTarget" + i].transform;
        return root;
    }

    static GameObject Make(string name, GameObject parent, bool active = true, params Type[] components)
    {
        var go = new GameObject(name);
        // The object is parented before SetActive, so its active state sits under the inactive
        // root from the start.
        go.transform.SetParent(parent.transform);
        go.SetActive(active);
        foreach (var type in components)
            typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(type).Invoke(go, null);
        named[name] = go;
        return go;
    }

    static void Texts(GameObject parent, params string[] names)
    {
        foreach (var name in names) Make(name, parent, true, typeof(Text));
    }

    static void Assign(MonoBehaviour script)
    {
        // Only public instance fields count; private serialized fields are not assigned.
        foreach (var field in script.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
        {
            var type = field.FieldType;
            var current = field.GetValue(script);
            // A field is kept when it is already set, meaning non-null, or for an array non-empty.
            // An empty array counts as unset and is filled.
            if (current is Array a ? a.Length > 0 : current != null) continue;
            if (type.IsArray && typeof(Object).IsAssignableFrom(type.GetElementType()))
            {
                // Collects name0, name1 and so on up to name9, stopping at the first gap. fillBar
                // finds fillBar0 to fillBar3 and stops at fillBar4, giving an array of four. A
                // missing component also ends the run.
                var items = Enumerable.Range(0, 10).Select(i => Resolve(field.Name + i, type.GetElementType())).TakeWhile(x => x != null).ToArray();
                var array = Array.CreateInstance(type.GetElementType(), items.Length);
                Array.Copy(items, array, items.Length);
                field.SetValue(script, array);
            }
            else if (typeof(Object).IsAssignableFrom(type))
                field.SetValue(script, Resolve(field.Name, type) ?? (type == typeof(Sprite) || type == typeof(AudioClip) ? Placeholder(field.Name, type) : null));
        }
    }

    static object Resolve(string name, Type type)
    {
        // An exact name wins. Otherwise a case-insensitive match is used, so the field
        // "mainCanvas" would also match an object named "MainCanvas".
        var go = named.TryGetValue(name, out var exact) ? exact : named.Values.FirstOrDefault(g => string.Equals(g.name, name, StringComparison.OrdinalIgnoreCase));
        if (go == null) return null;
        // For any type but GameObject this returns the object's component of that type, which may
        // be null.
        return type == typeof(GameObject) ? go : (object)go.GetComponent(type);
    }

    static object Placeholder(string name, Type type)
    {
        // The asset type must have a public parameterless constructor for CreateInstance to
        // succeed.
        var asset = (Object)Activator.CreateInstance(type);
        asset.name = name;
        return asset;
    }
}
