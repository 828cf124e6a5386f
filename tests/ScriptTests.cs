using System;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The scripts that a scene's buttons or other scripts call: panels, sound, layout and lookups.
public class ScriptTests : SceneTest
{
    [Fact]
    public void TransitionsOpenAndClosePanelsWithTheirClipsAndKeepTheHistory()
    {
        Program.BuildScene();
        Transitions transitions = Persistent<Transitions>.Instance;
        GameObject panel = Scene.SettingPanel;

        // Opening the same panel twice records it once in the history, so closing it afterwards
        // leaves the list empty.
        transitions.HorizontalTransitionForward(panel);
        transitions.HorizontalTransitionForward(panel);
        Assert.True(panel.activeSelf && panel.GetComponent<Animation>().IsPlaying("HorizontalTransitionForward"));
        Assert.Equal(new[] { panel }, transitions._PanelContainer);
        Assert.Same(panel, transitions.PreviousPanelFromList());

        // Closing also plays the canvas clip named after the panel plus Deactivate, here
        // SettingPanelDeactivate.
        transitions.HorizontalTransitionReverse(panel);
        Assert.True(panel.GetComponent<Animation>().IsPlaying("HorizontalTransitionReverse"));
        Assert.Empty(transitions._PanelContainer);
        Assert.True(Scene.Canvas.GetComponent<Animation>().IsPlaying("SettingPanelDeactivate"));

        transitions.VerticalTransitionForward(Scene.RatePanel);
        Assert.True(Scene.RatePanel.activeSelf && Scene.RatePanel.GetComponent<Animation>().IsPlaying("VerticalTransitionForward"));
        // The vertical close leaves the panel inactive and also plays the canvas's Deactivate clip
        // for it.
        transitions.VerticalTransitionReverse(Scene.RatePanel);
        Assert.False(Scene.RatePanel.activeSelf);
        Assert.True(Scene.Canvas.GetComponent<Animation>().IsPlaying("RatePanelDeactivate"));
    }

    // The indexes of the canvas AudioSources that the action plays.
    static string Played(Action action) =>
        string.Join(" ", Regex.Matches(ConsoleOf(action), @"AudioSource (\d+) plays").Select(match => match.Groups[1].Value));

    [Fact]
    public void MusicManagerPlaysAndVibratesOnlyWhenItsSettingsAreOn()
    {
        Program.BuildScene();
        MusicManager music = Persistent<MusicManager>.Instance;
        Action playAll = () =>
        {
            music.PlayAudio(1);
            music.PlayAnsCorrectMusic();
            music.PlayLevelCompleteAudio();
            music.PlayAnsWrong();
            music.PlayBtnClickAudio();
            music.PlayRewardAudioAudio();
        };
        // The order 1 2 6 3 0 7 ties each call above to its source: PlayAudio(1) plays 1, a
        // correct answer 2, level complete 6, a wrong answer 3, a click 0 and a reward 7.
        PlayerPrefs.SetString("sound", "true");
        Assert.Equal("1 2 6 3 0 7", Played(playAll));
        PlayerPrefs.SetString("sound", "false");
        Assert.Equal(string.Empty, Played(playAll));

        // LevelCompleteMusic is gated by MainGui's mbisAudioOn rather than the sound preference,
        // which is still false here.
        Persistent<MainGui>.Instance.mbisAudioOn = true;
        Assert.Equal("6", Played(music.LevelCompleteMusic));
        Persistent<MainGui>.Instance.mbisAudioOn = false;
        Assert.Equal(string.Empty, Played(music.LevelCompleteMusic));

        PlayerPrefs.SetString("vibrate", "true");
        Assert.Contains("Vibrate", ConsoleOf(() => music.VibrateDevice(10)));
        PlayerPrefs.SetString("vibrate", "false");
        Assert.Equal(string.Empty, ConsoleOf(() => music.VibrateDevice(10)));
    }

    [Fact]
    public void HudFpsShowsTheFramesPerSecondAfterItsInterval()
    {
        GameObject fps = new GameObject();
        Text text = fps.AddComponent<Text>();
        fps.AddComponent<HUDFPS>();

        Engine.Run(0.25f);
        Assert.Equal(string.Empty, text.text);
        Engine.Run(0.3f);
        Assert.Equal("FPS-:60.00 FPS", text.text);
    }

    [Fact]
    public void KeyWidthAndGapFollowTheScreenWidth()
    {
        // Half the screen is kept free; the rest makes 8 columns, a tenth of each the gap.
        Screen.width = 800;
        // Worked: 800 wide leaves 400, divided into 8 columns gives 50, whose tenth 5 is the gap
        // and the remaining 45 the key width.
        new DynamicButtonResize().setKeyBtnwidth();
        Assert.Equal(5f, CustomButton_Data.KEY_BUTTON_GAP_X);
        Assert.Equal(45f, CustomButton_Data.keybordKeyWidth);

        // The answer boxes make 12 columns and leave the keys' gap and width as they are.
        Screen.width = 1440;
        // Worked: 1440 wide leaves 720, and 12 columns of 60 give a gap of 6; the key values are
        // shared statics and stay at 5 and 45.
        new DynamicButtonResize().setInputBtnwidth();
        Assert.Equal(6f, CustomButton_Data.INPUT_BUTTON_GAP_X);
        Assert.Equal(5f, CustomButton_Data.KEY_BUTTON_GAP_X);
        Assert.Equal(45f, CustomButton_Data.keybordKeyWidth);

        PrefabClass key = new GameObject().AddComponent<PrefabClass>();
        // Called with null and 0, changeWidth sizes the key to the shared keybordKeyWidth, 45
        // here.
        key.changeWidth(null, 0);
        Assert.Equal(45f, key.GetComponent<RectTransform>().sizeDelta.x);
    }

    [Fact]
    public void ObjectReferencerSearchesTheSceneOnceAndRegistersAnObjectOnce()
    {
        Program.BuildScene();
        Assert.Equal(8, ObjectReferencer.GetAllObjectsOfType<AudioSource>().Count);
        // The first lookup caches the scene's 8 AudioSources, so a source added later is counted
        // only once registered, and registering it twice adds it once.
        AudioSource added = Scene.Canvas.AddComponent<AudioSource>();
        Assert.Equal(8, ObjectReferencer.GetAllObjectsOfType<AudioSource>().Count);
        ObjectReferencer.Register(added);
        ObjectReferencer.Register(added);
        Assert.Equal(9, ObjectReferencer.GetAllObjectsOfType<AudioSource>().Count);

        // Registered before the first lookup: the scene's Animators are never searched.
        Animator registered = new GameObject().AddComponent<Animator>();
        ObjectReferencer.Register(registered);
        Assert.Equal(new[] { registered }, ObjectReferencer.GetAllObjectsOfType<Animator>());
    }

    [Fact]
    public void PersistentKeepsTheSceneInstanceMakesAHiddenOneAndDropsASecond()
    {
        Program.BuildScene();
        GameObjects inScene = UnityEngine.Object.FindObjectOfType<GameObjects>();
        Assert.Same(inScene, Persistent<GameObjects>.Instance);
        // The engine may run Awake after another script has read Instance: the instance stays.
        inScene.Awake();
        Assert.Same(inScene, Persistent<GameObjects>.Instance);

        // A second GameObjects component destroys its own GameObject, which then equals null
        // through Unity's overloaded equality.
        GameObject second = new GameObject();
        second.AddComponent<GameObjects>();
        Assert.True(second == null);
        Assert.Same(inScene, Persistent<GameObjects>.Instance);

        Assert.Equal(HideFlags.HideAndDontSave, Persistent<MusicManager>.Instance.gameObject.hideFlags);
    }
}
