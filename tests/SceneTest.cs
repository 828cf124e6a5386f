using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in is static state, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from an empty engine, empty preferences and the default screen.
public abstract class SceneTest
{
    protected SceneTest()
    {
        Engine.Reset();
        PlayerPrefs.DeleteAll();
        Screen.width = 1080;
    }

    protected static InputKeyboardHandler Handler => Persistent<InputKeyboardHandler>.Instance;

    protected static GameObjects Scene => Persistent<GameObjects>.Instance;

    // The example's scene after the game has started and the keys have appeared.
    protected static InputKeyboardHandler StartGame()
    {
        Program.BuildScene();
        Engine.Run(3);
        return Handler;
    }

    // A quiz's answer letters, read through the game's own level file.
    protected static string Answer(int level, int quiz) => new LoadDataFile().GetLevelText(level, quiz, 0).Replace(" ", "");

    protected static string BoxLetters(InputKeyboardHandler handler) => string.Concat(handler.inputGo.Select(box => box.nativecharacter));

    // Taps, for each letter, a shown key that holds it.
    protected static void Type(string letters)
    {
        foreach (char letter in letters)
            Program.Tap(Handler.keyboardGO.First(key => key.gameObject.activeSelf && key.nativecharacter == letter.ToString()).gameObject);
    }

    protected static string Shown(PrefabClass box) => box.GetComponentInChildren<Text>().text;

    protected static string Background(PrefabClass box) => box.GetComponent<Image>().sprite.name;

    // What the action writes on the console (sounds, vibration).
    protected static string ConsoleOf(Action action)
    {
        TextWriter console = Console.Out;
        StringWriter written = new StringWriter();
        Console.SetOut(written);
        try { action(); }
        finally { Console.SetOut(console); }
        return written.ToString();
    }
}
