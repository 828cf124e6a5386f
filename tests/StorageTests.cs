/*
 * Checks persistence: the EnDec codec on strings and fixed-path files, GameData's defaults and
 * coins in PlayerPrefs, and the level file read by LoadDataFile. The file tests restore or delete
 * what they touch in finally blocks, so a failing assertion still leaves the shipped level file
 * and HOME as they were.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using UnityEngine;
using Xunit;

// The codec, the stored progress and the level file.
public class StorageTests : SceneTest
{
    [Fact]
    public void EnDecRoundTripsAStringAndAWrongPasswordDoesNot()
    {
        EnDec codec = new EnDec();
        string sealedText = codec.Encrypt("coins: 42", "right");

        Assert.NotEqual("coins: 42", sealedText);
        Assert.Equal("coins: 42", codec.Decrypt(sealedText, "right"));
        // A wrong password may throw CryptographicException or return other text; both count as
        // not opening it.
        string opened;
        try { opened = codec.Decrypt(sealedText, "wrong"); }
        catch (CryptographicException) { opened = null; }
        Assert.NotEqual("coins: 42", opened);
    }

    [Fact]
    public void EnDecFilesComeBackAsTheSameBytes()
    {
        string plain = @"C:\SampleFile.DLL", encrypted = @"C:\SampleFileEncrypted.DLL";
        byte[] bytes = { 1, 2, 3, 250, 0, 7 };
        File.WriteAllBytes(plain, bytes);
        try
        {
            // EncryptFile and DecryptFile take no paths and use the two fixed names above, so
            // deleting the plain file shows decryption recreates it.
            new EnDec().EncryptFile();
            File.Delete(plain);
            Assert.NotEqual(bytes, File.ReadAllBytes(encrypted));
            new EnDec().DecryptFile();
            Assert.Equal(bytes, File.ReadAllBytes(plain));
        }
        finally
        {
            File.Delete(plain);
            File.Delete(encrypted);
        }
    }

    [Fact]
    public void GameDataHasDefaultsAndKeepsCoinsEncrypted()
    {
        GameData data = Persistent<GameData>.Instance;
        // With empty preferences the score is 0, level and solved quiz are "1", and a 3-letter
        // progress is three underscores.
        Assert.Equal(0, data.GetScore("salt"));
        Assert.Equal("1", data.GetCurrntLevelState("salt"));
        Assert.Equal("1", data.GetCurrntSolvedQuiz("salt"));
        Assert.Equal("___", data.GetUserProgress(1, 1, 3).ToString());

        data.SetScore(250, "salt");

        // Coins are stored under coinBalance not as the plain number, yet read back as 250 with
        // the same salt.
        Assert.NotEqual("250", PlayerPrefs.GetString("coinBalance"));
        Assert.Equal(250, data.GetScore("salt"));
    }

    [Fact]
    public void LevelFileGettersReadTheShippedLevels()
    {
        LoadDataFile levels = new LoadDataFile();
        // Every shipped answer is one or two uppercase words whose letters fit the keyboard.
        for (int level = 1; level <= levels.GetLevelCount(); level++)
        {
            for (int quiz = 1; quiz <= levels.GetQuizCount(level); quiz++)
            {
                Assert.Matches("^[A-Z]+( [A-Z]+)?$", levels.GetLevelText(level, quiz, 0));
                Assert.InRange(Answer(level, quiz).Length, 1, CustomButton_Data.MAX_KEYBOARD_LENGTH);
                Assert.NotEmpty(levels.GetHintText(level, quiz, 0));
            }
        }
        string answer = levels.GetLevelText(1, 2, 0);
        // GetLevelQuizText takes quiz before level, the reverse of GetLevelText.
        Assert.Equal(answer, levels.GetLevelQuizText(2, 1));
        Assert.Equal(answer + levels.GetHintText(1, 2, 0), levels.GetImageInfo(0));
    }

    [Fact]
    public void EncriptFileWritesALevelFileThatTheGameReadsBack()
    {
        string home = Directory.CreateTempSubdirectory().FullName, oldHome = Environment.GetEnvironmentVariable("HOME");
        Directory.CreateDirectory(Path.Combine(home, "Desktop"));
        string resources = Path.Combine(AppContext.BaseDirectory, "Resources");
        string levelFile = Path.Combine(resources, "khhbsadfjzbv.xml"), source = Path.Combine(resources, "testsource.xml");
        byte[] shipped = File.ReadAllBytes(levelFile);
        File.WriteAllText(source, "<level><word><a>TEST</a></word></level>");
        try
        {
            // HOME points at a temporary folder with a Desktop, where EncriptFile writes its named
            // output.
            Environment.SetEnvironmentVariable("HOME", home);
            new LoadDataFile().EncriptFile("newlevels", "testsource");

            string written = File.ReadAllText(Path.Combine(home, "Desktop", "newlevels.xml"));
            Assert.DoesNotContain("<word>", written);
            // Copied over the level file, the output makes the game read TEST back as level 1,
            // quiz 1.
            File.WriteAllText(levelFile, written);
            Assert.Equal("TEST", new LoadDataFile().GetLevelText(1, 1, 0));
        }
        finally
        {
            Environment.SetEnvironmentVariable("HOME", oldHome);
            File.WriteAllBytes(levelFile, shipped);
            File.Delete(source);
            Directory.Delete(home, true);
        }
    }
}
