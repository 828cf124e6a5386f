using System;
using System.Text;
using UnityEngine;

//////////////////////////////////////////////////////////////////
// NAME:		GameData.cs
//
// DESCRIPTION:		This class will has the responsibilty of Persistent Storage of data used to store over short term.
//////////////////////////////////////////////////////////////////                                          
public class GameData :Persistent<GameData>
{
	/// <summary>
	/// Every Salt argument below is used as the codec password. A value saved with one Salt reads
	/// back only with the same Salt.
	/// </summary>
	private EnDec codec;

	public GameData ()
	{
		codec = new EnDec ();
	}

	/// <summary>
	/// Sets the coins
	/// </summary>
	/// <param name="Coins">Coins.</param>
	/// <param name="Salt">Salt.</param>
	public void SetScore (int Coins, string Salt)
	{
		PlayerPrefs.SetString ("coinBalance", codec.Encrypt (Coins.ToString (), Salt));
	}

	/// <summary>
	/// Gets the coins
	/// </summary>
	/// <returns>The points.</returns>
	/// <param name="Salt">Salt.</param>
	public int GetScore (string Salt)
	{
		// GetString returns an empty string for a missing key. The encrypted "0" is stored so
		// later reads decrypt.
		if (PlayerPrefs.GetString ("coinBalance") == string.Empty) {
			PlayerPrefs.SetString ("coinBalance", codec.Encrypt ("0", Salt));
			return 0;
		}
		// Throws if the stored text fails to decrypt with this Salt or is not an integer.
		return int.Parse (codec.Decrypt (PlayerPrefs.GetString ("coinBalance"), Salt));
	}

	/// <summary>
	/// Sets the current Solved Content
	/// </summary>
	/// <param name="CurrentLevel">Current level.</param>
	/// <param name="CurrentQuiz">Current quiz.</param>
	/// <param name="ContentData">Content data.</param>
	public void SetUserProgress (int CurrentLevel, int CurrentQuiz, StringBuilder ContentData)
	{
		// Null or empty data is ignored, so this never clears a saved entry. The other setters
		// below follow the same rule.
		if (ContentData == null || ContentData.Length == 0) {
			return;  
		}
		// Stored unencrypted. Level 2, quiz 5 uses key "QuizContent_L2_Q5".
		PlayerPrefs.SetString ("QuizContent_L" + CurrentLevel + "_Q" + CurrentQuiz, ContentData.ToString ());
	}

	/// <summary>
	/// Gets the current Solved Content
	/// </summary>
	/// <returns>The user progress.</returns>
	/// <param name="CurrentLevel">Current level.</param>
	/// <param name="CurrentQuiz">Current quiz.</param>
	/// <param name="size">Size.</param>
	public StringBuilder GetUserProgress (int CurrentLevel, int CurrentQuiz, int size)
	{
		StringBuilder temp = new StringBuilder ();
		// The first read saves size underscores; for example, size 5 gives "_____". Once a value
		// exists, size is ignored and the length may differ.
		if (PlayerPrefs.GetString ("QuizContent_L" + CurrentLevel + "_Q" + CurrentQuiz) == string.Empty) {
			for (int i = 0; i < size; i++) {
				temp.Append ('_');
			}
			PlayerPrefs.SetString ("QuizContent_L" + CurrentLevel + "_Q" + CurrentQuiz, temp.ToString ());
			return temp;
		}
		temp.Append (PlayerPrefs.GetString ("QuizContent_L" + CurrentLevel + "_Q" + CurrentQuiz));
		return temp;
	}

	/// <summary>
	/// Sets the current Quiz State that whether it is solved or not.
	/// </summary>
	/// <param name="CurrentLevel">Current level.</param>
	/// <param name="QuizData">Quiz data.</param>
	/// <param name="Salt">Salt.</param>
	public void SetQuizState (int CurrentLevel, StringBuilder QuizData, string Salt)
	{
		if (QuizData == null || QuizData.Length == 0) {
			return;  
		}
		PlayerPrefs.SetString ("QuizSolveState_L" + CurrentLevel, codec.Encrypt (QuizData.ToString (), Salt));
	}

	/// <summary>
	/// Gets the Quiz state. Thats is it is solved or not.
	/// </summary>
	/// <returns>The quiz state.</returns>
	/// <param name="CurrentLevel">Current level.</param>
	/// <param name="Salt">Salt.</param>
	public StringBuilder GetQuizState (int CurrentLevel, string Salt)
	{
		StringBuilder dummy = new StringBuilder ();
		if (PlayerPrefs.GetString ("QuizSolveState_L" + CurrentLevel) == string.Empty) {
			// This default is returned but not saved.
			dummy.Append ("000000000000000000000000000000000");
			return dummy;
		}
		dummy.Append (codec.Decrypt (PlayerPrefs.GetString ("QuizSolveState_L" + CurrentLevel), Salt));
		return dummy;
	}

	/// <summary>
	/// Gets the level progress.
	/// </summary>
	/// <returns>The level progress.</returns>
	/// <param name="CurrentLevel">Current level.</param>
	public string GetLevelProgress (int CurrentLevel)
	{
		// Shares the key with GetLevelProgressFabricated, whose default is "1". Whichever getter
		// runs first on an empty key fixes the stored value.
		if (PlayerPrefs.GetString ("LevelProgress" + CurrentLevel) == string.Empty) {
			PlayerPrefs.SetString ("LevelProgress" + CurrentLevel, "0");
		}
		return PlayerPrefs.GetString ("LevelProgress" + CurrentLevel);
	}

	/// <summary>
	/// Sets the level progress
	/// </summary>
	/// <param name="CurrentLevel">Current level.</param>
	/// <param name="progress">Progress.</param>
	public void SetLevelProgress (int CurrentLevel, string progress)
	{
		PlayerPrefs.SetString ("LevelProgress" + CurrentLevel, progress);
	}

	/// <summary>
	/// Gets the level progress fabricated.
	/// </summary>
	/// <returns>The level progress fabricated.</returns>
	/// <param name="CurrentLevel">Current level.</param>
	public string GetLevelProgressFabricated (int CurrentLevel)
	{
		if (PlayerPrefs.GetString ("LevelProgress" + CurrentLevel) == string.Empty) {
			PlayerPrefs.SetString ("LevelProgress" + CurrentLevel, "1");
		}
		return PlayerPrefs.GetString ("LevelProgress" + CurrentLevel);
	}

	/// <summary>
	/// Sets the level progress fabricated.
	/// </summary>
	/// <param name="CurrentLevel">Current level.</param>
	/// <param name="progress">Progress.</param>
	public void SetLevelProgressFabricated (int CurrentLevel, string progress)
	{
		PlayerPrefs.SetString ("LevelProgress" + CurrentLevel, progress);
	}

	/// <summary>
	/// Gets the preference value.
	/// </summary>
	/// <returns>The preference value.</returns>
	/// <param name="_strPrefName">_str preference name.</param>
	private string GetPreferenceValue (string _strPrefName)
	{
		return PlayerPrefs.GetString (_strPrefName); 
	}


	/// <summary>
	/// Sets the current Unlock states of the Levels
	/// </summary>
	/// <param name="LevelData">Level data.</param>
	/// <param name="Salt">Salt.</param>
	public void SetLevelState (StringBuilder LevelData, string Salt)
	{
		if (LevelData == null || LevelData.Length == 0) {
			return;  
		}
		PlayerPrefs.SetString ("LevelLockState", codec.Encrypt (LevelData.ToString (), Salt));
	}

	/// <summary>
	/// Gets the current Unlock states of the Levels
	/// </summary>
	/// <returns>The level state.</returns>
	/// <param name="Salt">Salt.</param>
	public StringBuilder GetLevelState (string Salt)
	{
		StringBuilder dummy = new StringBuilder ();
		if (PlayerPrefs.GetString ("LevelLockState") == string.Empty) {
			// This default is returned but not saved, so it applies on every read until
			// SetLevelState runs.
			dummy.Append ("1100000000000000000000000000000");
			return dummy;
		}
		dummy.Append (codec.Decrypt (PlayerPrefs.GetString ("LevelLockState"), Salt));
		return dummy;
	}


	/// <summary>
	/// Sets the current level.
	/// </summary>
	/// <param name="LevelData">Level data.</param>
	/// <param name="Salt">Salt.</param>
	public void SetCurrentLevelState (string LevelData, string Salt)
	{
		if (LevelData == null || LevelData.Length == 0) {
			return;  
		}
		PlayerPrefs.SetString ("CurrntLevel", codec.Encrypt (LevelData, Salt));
	}

	/// <summary>
	/// Gets the current level.
	/// </summary>
	/// <returns>The currnt level state.</returns>
	/// <param name="Salt">Salt.</param>
	public string GetCurrntLevelState (string Salt)
	{
		string tempData = string.Empty;
		// "CurrntLevel" is the stored key name. Renaming it would orphan saved data.
		if (PlayerPrefs.GetString ("CurrntLevel") == string.Empty) {
			tempData = "1";
			PlayerPrefs.SetString ("CurrntLevel", codec.Encrypt (tempData, Salt));
			return tempData;
		}
		tempData = codec.Decrypt (PlayerPrefs.GetString ("CurrntLevel"), Salt);
		return tempData;
	}

	/// <summary>
	/// Sets the current solved quiz. Quiz is solved then re run call this and put the next quiz in count.
	/// </summary>
	/// <param name="_strQuizNo">_str quiz no.</param>
	/// <param name="Salt">Salt.</param>
	public void SetCurrentSolvedQuiz (string _strQuizNo, string Salt)
	{
		if (_strQuizNo == null || _strQuizNo.Length == 0) {
			return;  
		}
		PlayerPrefs.SetString ("CurrentSolvedQuiz", codec.Encrypt (_strQuizNo, Salt));
	}

	/// <summary>
	/// Gets the curr solved quiz. Last soved quiz
	/// </summary>
	/// <returns>The currnt solved quiz.</returns>
	public string GetCurrntSolvedQuiz (string Salt)
	{
		string tempData = string.Empty;
		// The first read stores an encrypted "1" so that later reads decrypt.
		if (PlayerPrefs.GetString ("CurrentSolvedQuiz") == string.Empty) {
			tempData = "1";
			PlayerPrefs.SetString ("CurrentSolvedQuiz", codec.Encrypt (tempData, Salt));
			return tempData;
		}
		tempData = codec.Decrypt (PlayerPrefs.GetString ("CurrentSolvedQuiz"), Salt);
		return tempData;
	}

	/// <summary>
	/// Sets the preference value.
	/// </summary>
	/// <param name="_strPrefName">_str preference name.</param>
	/// <param name="_strPrefVal">_str preference value.</param>
	private void SetPreferenceValue (string _strPrefName, string _strPrefVal)
	{	
		PlayerPrefs.SetString (_strPrefName, _strPrefVal);	
	}
}
