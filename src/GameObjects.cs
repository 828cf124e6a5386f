using UnityEngine;

/// <summary>
/// The scene's references: the canvas, its panels, the containers of the answer boxes and keys, and
/// the two prefabs they are made from.
/// </summary>
public class GameObjects : Persistent<GameObjects>
{
    public GameObject Canvas;
    public GameObject MainPanel, GamePanel, IAPPanel, SettingPanel, TutorialPanel, RatePanel, MessagePanel;

    // Parents of the answer boxes and of the keyboard keys.
    public GameObject inputBox, KeyBoard_panel;

    // Prefabs of an answer box and of a keyboard key.
    public GameObject IpBtn, keyBtn;
}
