/*
 * Plays sound effects from the AudioSource components on the shared canvas, with each method
 * choosing a fixed position in the array returned by GetComponents, and triggers device vibration.
 * Most sounds play only when the "sound" preference parses as true. LevelCompleteMusic instead
 * checks a flag on the MainGui instance.
 */
using UnityEngine;

public class MusicManager : Persistent<MusicManager> {

    /// <summary>
    /// Plays the canvas AudioSource at position id in component order, so id must be below the
    /// number of AudioSources on the canvas.
    /// </summary>
    public void PlayAudio(int id)
    {
        // The preference must hold "True" or "False" (case-insensitive), because bool.Parse throws
        // on any other text.
        if(bool.Parse(PlayerPrefs.GetString("sound")))
            Persistent<GameObjects>.Instance.Canvas.GetComponents<AudioSource>()[id].Play();
    }

    public void PlayAnsCorrectMusic()
    {
        if (bool.Parse(PlayerPrefs.GetString("sound")))
            Persistent<GameObjects>.Instance.Canvas.GetComponents<AudioSource>()[2].Play();
    }

    public void PlayLevelCompleteAudio()
    {
        if (bool.Parse(PlayerPrefs.GetString("sound")))
            Persistent<GameObjects>.Instance.Canvas.GetComponents<AudioSource>()[6].Play();
    }

    public void PlayAnsWrong()
    {
        if (bool.Parse(PlayerPrefs.GetString("sound")))
            Persistent<GameObjects>.Instance.Canvas.GetComponents<AudioSource>()[3].Play();
    }

    public void PlayBtnClickAudio()
    {
        if (bool.Parse(PlayerPrefs.GetString("sound")))
            Persistent<GameObjects>.Instance.Canvas.GetComponents<AudioSource>()[0].Play();
    }

    public void PlayRewardAudioAudio()
    {
        if (bool.Parse(PlayerPrefs.GetString("sound")))
            Persistent<GameObjects>.Instance.Canvas.GetComponents<AudioSource>()[7].Play();
    }

    public void LevelCompleteMusic()
    {
        // Plays the same clip index as PlayLevelCompleteAudio but is gated by the MainGui flag
        // rather than the stored preference.
        if (Persistent<MainGui>.Instance.mbisAudioOn)
            Persistent<GameObjects>.Instance.Canvas.GetComponents<AudioSource>()[6].Play();
    }

	public void VibrateDevice (int _iIntensity) 
	{
        // Vibration is gated by its own "vibrate" preference, independent of the sound setting.
        if(bool.Parse(PlayerPrefs.GetString("vibrate")))
			Handheld.Vibrate();
	}
}
