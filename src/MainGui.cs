using UnityEngine;

//////////////////////////////////////////////////////////////////
// NAME:		MainGui.cs
//
// DESCRIPTION:		Starts the game: opens the game panel, builds the current quiz and moves on to the next one when a puzzle is solved.
//////////////////////////////////////////////////////////////////
public class MainGui : Persistent<MainGui>
{
	private const string SALT = "mgSalt_17";

	public bool mbisAudioOn;

	private LoadDataFile levelData;
	private int level, quiz;

	void Start ()
	{
		// MusicManager parses these with bool.Parse, so they must hold true or false.
		if (PlayerPrefs.GetString ("sound") == string.Empty) {
			PlayerPrefs.SetString ("sound", "true");
		}
		if (PlayerPrefs.GetString ("vibrate") == string.Empty) {
			PlayerPrefs.SetString ("vibrate", "true");
		}
		mbisAudioOn = bool.Parse (PlayerPrefs.GetString ("sound"));

		new DynamicButtonResize ().setKeyBtnwidth ();
		levelData = new LoadDataFile ();
		Persistent<InputKeyboardHandler>.Instance.OnPuzzleSolve += OnPuzzleSolved;
		Persistent<Transitions>.Instance.HorizontalTransitionForward (Persistent<GameObjects>.Instance.GamePanel);
		_BuildGameScreenWithoutIenum ();
	}

	/// <summary>
	/// Builds the answer boxes and keyboard of the stored level and quiz.
	/// </summary>
	public void _BuildGameScreenWithoutIenum ()
	{
		level = int.Parse (Persistent<GameData>.Instance.GetCurrntLevelState (SALT));
		quiz = int.Parse (Persistent<GameData>.Instance.GetCurrntSolvedQuiz (SALT));
		Persistent<InputKeyboardHandler>.Instance.createInputAndKeyboard (levelData.GetLevelText (level, quiz, 0));
	}

	/// <summary>
	/// Stores the next quiz of the level, or the first quiz of the next level; after the last level the game starts again at level 1.
	/// </summary>
	private void OnPuzzleSolved ()
	{
		Persistent<MusicManager>.Instance.PlayAnsCorrectMusic ();
		if (quiz < levelData.GetQuizCount (level)) {
			quiz++;
		} else {
			level = level < levelData.GetLevelCount () ? level + 1 : 1;
			quiz = 1;
			Persistent<MusicManager>.Instance.PlayLevelCompleteAudio ();
		}
		Persistent<GameData>.Instance.SetCurrentLevelState (level.ToString (), SALT);
		Persistent<GameData>.Instance.SetCurrentSolvedQuiz (quiz.ToString (), SALT);
	}
}
