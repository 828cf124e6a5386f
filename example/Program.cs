// This program does what the Unity editor's scene and player would: it builds the scene that the
// game's scripts expect, runs the frames, and turns typed commands into taps. No game logic is here.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// BuildScene must run before the first Engine.Run, because the game's Start methods fetch these
/// objects and read inputSprites as soon as the frames begin.
/// </summary>
public static class Program
{
    // The answer-box and key backgrounds, by their index in InputKeyboardHandler.inputSprites.
    static readonly string[] spriteNames = { "normal", "wrong", "correct", "key", "hidden", "revealed" };

    public static void BuildScene()
    {
        GameObject canvas = new GameObject("Canvas");
        // The stub AudioSource prints its index among its own object's sources, so "AudioSource 3
        // plays" names the fourth of these eight.
        for (int i = 0; i < 8; i++) canvas.AddComponent<AudioSource>();
        canvas.AddComponent<Animation>();
        // The order of these names fixes panels[0] to panels[6] below, so reordering one list
        // without the other hands each script the wrong panel.
        GameObject[] panels = new[] { "MainPanel", "GamePanel", "IAPPanel", "SettingPanel", "TutorialPanel", "RatePanel", "MessagePanel" }
            .Select(name => Child(canvas, name)).ToArray();
        foreach (GameObject panel in panels)
        {
            panel.AddComponent<Animation>();
            // Every panel starts inactive, so the boxes and keys built under GamePanel get no
            // Start or Update from Engine.Run and no taps until that panel is switched on.
            panel.SetActive(false);
        }
        GameObject fps = Child(canvas, "FPS");
        fps.AddComponent<Text>();
        fps.AddComponent<HUDFPS>();

        // Board prints each box's sprite name, so a box reads as, for example, "D(revealed)".
        Sprite[] sprites = spriteNames.Select(name => new Sprite { name = name }).ToArray();
        GameObject game = new GameObject("Game");
        GameObjects scene = game.AddComponent<GameObjects>();
        scene.Canvas = canvas;
        scene.MainPanel = panels[0];
        scene.GamePanel = panels[1];
        scene.IAPPanel = panels[2];
        scene.SettingPanel = panels[3];
        scene.TutorialPanel = panels[4];
        scene.RatePanel = panels[5];
        scene.MessagePanel = panels[6];
        scene.inputBox = Child(scene.GamePanel, "inputBox");
        scene.KeyBoard_panel = Child(scene.GamePanel, "KeyBoard_panel");
        scene.IpBtn = Prefab("IpBtn", sprites[0]);
        scene.keyBtn = Prefab("keyBtn", sprites[3]);
        // AddComponent calls Awake at once, but Start waits for the first Engine.Run frame, so
        // inputSprites is set in time. Engine.Run starts behaviours in the order they were added,
        // so MainGui starts after InputKeyboardHandler.
        game.AddComponent<InputKeyboardHandler>().inputSprites = sprites;
        game.AddComponent<MainGui>();
    }

    static GameObject Child(GameObject parent, string name)
    {
        GameObject child = new GameObject(name);
        // The Transform.parent setter also adds the child to the parent's children, which
        // activeInHierarchy and GetComponentInChildren walk.
        child.transform.parent = parent.transform;
        return child;
    }

    static GameObject Prefab(string name, Sprite background)
    {
        GameObject prefab = new GameObject(name);
        prefab.AddComponent<Button>();
        prefab.AddComponent<Image>().sprite = background;
        prefab.AddComponent<Animation>();
        prefab.AddComponent<Animator>();
        // The answer boxes and keys show their letter through this child Text, which Board finds
        // with GetComponentInChildren.
        Child(prefab, "Text").AddComponent<Text>();
        return prefab;
    }

    // A tap reaches the Button only on an active object with the Button enabled and interactable.
    public static bool Tap(GameObject target)
    {
        Button button = target.GetComponent<Button>();
        // A refused tap returns false instead of firing, so tests can assert that a box or key is
        // locked.
        if (!target.activeInHierarchy || !button.enabled || !button.interactable) return false;
        button.onClick.Invoke();
        return true;
    }

    static string Board()
    {
        InputKeyboardHandler handler = Persistent<InputKeyboardHandler>.Instance;
        IEnumerable<string> boxes = handler.inputGo.Select(box =>
        {
            Text text = box.GetComponentInChildren<Text>();
            // A box whose Text is empty, or unreachable because the child is inactive, prints "_".
            string letter = text == null || text.text == string.Empty ? "_" : text.text;
            return letter + "(" + box.GetComponent<Image>().sprite.name + ")";
        });
        // Keys keep their index in keyboardGO even when hidden ones are left out, so "0:A 2:C"
        // means key 1 is hidden, and "k 2" still taps C.
        IEnumerable<string> keys = handler.keyboardGO.Select((key, i) => key.gameObject.activeInHierarchy ? i + ":" + key.GetComponentInChildren<Text>().text : null)
            .Where(key => key != null);
        return UnityEngine.Object.FindObjectOfType<HUDFPS>().GetComponent<Text>().text + "\nboxes: " + string.Join(" ", boxes) + "\nkeys:  " + string.Join(" ", keys);
    }

    static void TapAt(List<PrefabClass> list, string[] words)
    {
        // The Tap result is dropped, so tapping a locked key or box prints nothing.
        if (words.Length > 1 && int.TryParse(words[1], out int i) && i >= 0 && i < list.Count) Tap(list[i].gameObject);
        else Console.WriteLine("no such index");
    }

    public static void Main()
    {
        BuildScene();
        // Three seconds is 180 frames of 1/60 s. The first frame calls every Start, including
        // MainGui's, which builds the stored quiz before Board prints.
        Engine.Run(3);
        Console.WriteLine(Board());
        InputKeyboardHandler handler = Persistent<InputKeyboardHandler>.Instance;
        string line;
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            string command = words.FirstOrDefault();
            if (command == "k") TapAt(handler.keyboardGO, words);
            else if (command == "b") TapAt(handler.inputGo, words);
            else if (command == "reveal") handler.revealOperation();
            else if (command == "remove") handler.removeOperation();
            else if (command == "solve") handler.solveQuiz();
            else Console.WriteLine("commands: k N, b N, reveal, remove, solve, quit");
            // Letting three seconds pass after each command lets timed coroutines finish, such as
            // building the next quiz after a solve, before the board is printed.
            Engine.Run(3);
            Console.WriteLine(Board());
        }
    }
}
