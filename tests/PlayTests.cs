/*
 * Plays the quizzes MainGui loads through LoadDataFile, as the example does, starting from
 * SceneTest's StartGame. The tests type whole answers, type wrong letters, and use the reveal,
 * remove and solve hints. Boxes are judged by their shown letter and background sprite name, and
 * sounds and vibration by the console lines the stubs print. Answer(level, quiz) is compared with
 * the box letters, so it must match what createInputAndKeyboard builds. The last test walks every
 * level and quiz to check that progress wraps from the last level back to level 1.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The game as the example starts it: puzzles built, typed, hinted and solved one after another.
public class PlayTests : SceneTest
{
    [Fact]
    public void StartBuildsTheFirstQuizAndTypingItsLettersMovesToTheSecond()
    {
        InputKeyboardHandler handler = StartGame();
        string answer = Answer(1, 1);
        Assert.Equal(answer, BoxLetters(handler));
        Assert.Equal(CustomButton_Data.MAX_KEYBOARD_LENGTH, handler.keyboardGO.Count);
        bool solved = false;
        handler.OnPuzzleSolve += () => solved = true;

        Type(answer);
        // A leftover key tapped before the next quiz is built solves nothing more.
        Program.Tap(handler.keyboardGO.First(key => key.gameObject.activeSelf).gameObject);

        // The extra tap must not fire OnPuzzleSolve again or clear the solved state.
        Assert.True(solved && handler.state);
        Engine.Run(1);
        // One second after solving, the boxes still show the answer on the correct background. Two
        // more seconds bring in quiz 2, which OnPuzzleSolved stored.
        Assert.Equal(answer, string.Concat(handler.inputGo.Select(Shown)));
        Assert.All(handler.inputGo, box => Assert.Equal("correct", Background(box)));
        Engine.Run(2);
        Assert.Equal(Answer(1, 2), BoxLetters(handler));
    }

    [Fact]
    public void WrongLettersMarkEveryBoxWrongAndATappedBoxGivesItsKeyBack()
    {
        InputKeyboardHandler handler = StartGame();
        string answer = Answer(1, 1);
        // These are as many keys as there are boxes, none carrying an answer letter, so every box
        // ends up filled wrong.
        PrefabClass[] wrongKeys = handler.keyboardGO.Where(key => !answer.Contains(key.nativecharacter)).Take(answer.Length).ToArray();

        string output = ConsoleOf(() => Type(string.Concat(wrongKeys.Select(key => key.nativecharacter))));

        Assert.All(handler.inputGo, box => Assert.Equal("wrong", Background(box)));
        Assert.Contains("Handheld.Vibrate", output);
        Assert.Contains("AudioSource 3 plays", output);
        // The key of a filled box hides, and tapping box 0 empties it and shows that key again.
        Assert.False(wrongKeys[0].gameObject.activeSelf);
        Assert.True(Program.Tap(handler.inputGo[0].gameObject));
        Assert.Equal(string.Empty, Shown(handler.inputGo[0]));
        Assert.True(wrongKeys[0].gameObject.activeSelf);
    }

    [Fact]
    public void RevealRightsOneBoxEvenWhenAllAreFilledWrong()
    {
        InputKeyboardHandler handler = StartGame();
        string answer = Answer(1, 1);
        Type(string.Concat(handler.keyboardGO.Where(key => !answer.Contains(key.nativecharacter)).Take(answer.Length).Select(key => key.nativecharacter)));

        handler.revealOperation();

        Assert.Single(handler.inputGo, box => Shown(box) == box.nativecharacter);
    }

    [Theory]
    [InlineData("ABB", "B")] // a free box is revealed with the key of a wrong box
    [InlineData("AABB", "BBAA")] // every box is full and wrong
    public void ARevealedBoxKeepsTheKeyTakenFromAWrongBoxThroughRemoveAndGivesItBack(string answer, string typed)
    {
        InputKeyboardHandler handler = StartGame();
        // A custom answer replaces the stored quiz, and Engine.Run(1) lets it settle before
        // typing.
        handler.createInputAndKeyboard(answer);
        Engine.Run(1);
        Type(typed);

        handler.revealOperation();
        PrefabClass revealed = handler.inputGo.Single(box => Shown(box) == box.nativecharacter);
        handler.removeOperation();
        // The revealed box is locked, so this tap leaves it filled. Typing the whole answer
        // afterwards must still reach a solved state.
        Program.Tap(revealed.gameObject);

        Type(answer);
        Assert.True(handler.state);
    }

    [Fact]
    public void RemoveLetsGoTheKeyOfAClearedBoxSoALaterRevealLeavesTheOtherKeys()
    {
        InputKeyboardHandler handler = StartGame();
        // A filler key repeats B, as filler letters often repeat the answer's.
        do handler.createInputAndKeyboard("ABC");
        while (handler.keyboardGO.Count(key => key.nativecharacter == "B") < 2);
        Engine.Run(1);
        Type("BBC");

        handler.removeOperation();
        Program.Tap(handler.inputGo[1].gameObject);
        Program.Tap(handler.inputGo[2].gameObject);
        Type("CBA");
        Program.Tap(handler.inputGo[1].gameObject);
        // After boxes were cleared and retyped, reveal must still leave every key the remaining
        // boxes need, so typing their letters solves.
        handler.revealOperation();
        foreach (PrefabClass box in handler.inputGo.Where(box => Shown(box) != box.nativecharacter).ToList())
            Program.Tap(box.gameObject);

        Type(string.Concat(handler.inputGo.Where(box => Shown(box) == string.Empty).Select(box => box.nativecharacter)));
        Assert.True(handler.state);
    }

    [Fact]
    public void HintsRevealALetterRemoveTheKeysNoBoxNeedsAndSolve()
    {
        InputKeyboardHandler handler = StartGame();

        handler.revealOperation();
        Assert.Single(handler.inputGo, box => Shown(box) == box.nativecharacter);

        handler.removeOperation();
        string needed = string.Concat(handler.inputGo.Where(box => Shown(box) == string.Empty).Select(box => box.nativecharacter).OrderBy(c => c));
        // After remove, the active keys are exactly the letters the empty boxes still need,
        // compared as sorted strings.
        Assert.Equal(needed, string.Concat(handler.keyboardGO.Where(key => key.gameObject.activeSelf).Select(key => key.nativecharacter).OrderBy(c => c)));

        handler.solveQuiz();
        Assert.True(handler.state);
        Engine.Run(1);
        Assert.All(handler.inputGo, box => Assert.Equal(box.nativecharacter, Shown(box)));
    }

    [Fact]
    public void TheLastQuizOfALevelLeadsToTheNextLevelAndTheLastLevelBackToTheFirst()
    {
        InputKeyboardHandler handler = StartGame();
        LoadDataFile levels = new LoadDataFile();
        string played = string.Empty;
        for (int level = 1; level <= levels.GetLevelCount(); level++)
        {
            for (int quiz = 1; quiz <= levels.GetQuizCount(level); quiz++)
            {
                Assert.Equal(Answer(level, quiz), BoxLetters(handler));
                // Each solve is followed by three seconds so the next quiz is built before the
                // next check, and the console output is kept for counting.
                played += ConsoleOf(() => { handler.solveQuiz(); Engine.Run(3); });
            }
        }
        // After the last quiz of the last level, OnPuzzleSolved resets to level 1, quiz 1.
        Assert.Equal(Answer(1, 1), BoxLetters(handler));
        // One "AudioSource 6" line is expected per level finished, the wrap after the last level
        // included.
        Assert.Equal(levels.GetLevelCount(), played.Split('\n').Count(line => line.StartsWith("AudioSource 6")));
    }
}
