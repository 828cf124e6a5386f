/*
 * Checks InputKeyboardHandler's board rules on a game started through SceneTest's StartGame. The
 * tests cover how an answer string becomes rows and boxes, and how restored, prefilled, revealed
 * and solved boxes are shown and locked. They also cover switching the keyboard and the boxes off
 * and on. A box or key counts as locked when Program.Tap refuses it, because its object is
 * inactive or its Button is disabled or not interactable. Tests that type first run Engine.Run(1)
 * so frame-driven setup is done.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The InputKeyboardHandler calls that other scripts make, and the rules of its board.
public class KeyboardHandlerTests : SceneTest
{
    [Fact]
    public void AnswerRowsBreakAtHashWrapAtTheColumnLimitAndSpacesMakeNoBox()
    {
        InputKeyboardHandler handler = StartGame();

        // "#" ends a row, and letters come out upper-cased. "CDEF GHIJ" shares a row, but adding "
        // KLMN" would pass the column limit, so KLMN starts a new row.
        handler.createInputAndKeyboard("ab#cdef ghij klmn");

        Assert.Equal(new[] { "AB", "CDEF GHIJ", "KLMN" }, handler.list1);
        // Only letters get boxes: fourteen boxes, none for "#" or the spaces.
        Assert.Equal("ABCDEFGHIJKLMN", BoxLetters(handler));
        // The keyboard always holds MAX_KEYBOARD_LENGTH keys, and every answer letter must be
        // among them.
        Assert.Equal(CustomButton_Data.MAX_KEYBOARD_LENGTH, handler.keyboardGO.Count);
        string keys = string.Concat(handler.keyboardGO.Select(key => key.nativecharacter));
        Assert.All("ABCDEFGHIJKLMN", letter => Assert.Contains(letter, keys));
    }

    [Fact]
    public void RestoredBoxesAreSolvedAndLockedAndTheOthersStayOpen()
    {
        InputKeyboardHandler handler = StartGame();
        handler.createInputAndKeyboard("DOGS");

        // "_" leaves a box open, and any other character restores that box from the answer.
        handler.RestoreUserData("D_G_");

        Assert.Equal(new[] { "D", "", "G", "" }, handler.inputGo.Select(Shown));
        Assert.Equal(new[] { "revealed", "normal", "revealed", "normal" }, handler.inputGo.Select(Background));
        Assert.False(Program.Tap(handler.inputGo[0].gameObject));

        handler.RestoreUserDataOfIndex(3);
        Assert.Equal("S", Shown(handler.inputGo[3]));
        Assert.Equal("revealed", Background(handler.inputGo[3]));
        Assert.False(Program.Tap(handler.inputGo[3].gameObject));

        // With D, G and S restored, only the O box is open, so typing O alone must solve the
        // puzzle.
        Engine.Run(1);
        Type("O");
        Assert.True(handler.state);
    }

    [Fact]
    public void PrefillFromTheRevealStringShowsThoseBoxesOnceAndLocksThem()
    {
        InputKeyboardHandler handler = StartGame();
        // Spaces and "#" are skipped here as in the answer, leaving "_", "W", "_" for the three
        // boxes of OWL.
        handler.xmldefault_reveal = "_ W#_";
        handler.createInputAndKeyboard("OWL");

        handler.inputbox_datainit();

        Assert.Equal(new[] { "", "W", "" }, handler.inputGo.Select(Shown));
        Assert.Equal("revealed", Background(handler.inputGo[1]));
        Assert.False(handler.inputGo[1].enabled);
        // The reveal string is emptied once used, so the prefill happens only once.
        Assert.Empty(handler.xmldefault_reveal);
        Engine.Run(1);
        Type("O");
        // The typed letter lands in the first open box, passing over the locked W.
        Assert.Equal("O", Shown(handler.inputGo[0]));
    }

    [Fact]
    public void SolutionAndColourCallsPaintEveryBox()
    {
        InputKeyboardHandler handler = StartGame();
        handler.createInputAndKeyboard("OWL");

        handler.FillInputBoxWithSolution();
        Assert.Equal(new[] { "O", "W", "L" }, handler.inputGo.Select(Shown));
        Assert.All(handler.inputGo, box => Assert.Equal("correct", Background(box)));

        // Colouring back to normal must not unlock the solved boxes.
        handler.ChangeColorOfIpToNormal(string.Empty);
        Assert.All(handler.inputGo, box => Assert.Equal("normal", Background(box)));
        Assert.All(handler.inputGo, box => Assert.False(Program.Tap(box.gameObject)));
    }

    [Fact]
    public void RevealOneKeyFillsABoxWithTheRevealedBackgroundAndLocksIt()
    {
        InputKeyboardHandler handler = StartGame();

        // RevealOneKey returns the index in inputGo of the box it filled.
        PrefabClass box = handler.inputGo[handler.RevealOneKey()];

        Assert.Equal(box.nativecharacter, Shown(box));
        Assert.Equal("revealed", Background(box));
        Assert.False(Program.Tap(box.gameObject));
    }

    [Fact]
    public void KeyboardAndBoxesCanBeSwitchedOffAndOn()
    {
        InputKeyboardHandler handler = StartGame();
        PrefabClass key = handler.keyboardGO[0], box = handler.inputGo[0];

        handler.DeleteKeyboard();
        Assert.False(Program.Tap(key.gameObject));
        handler.EnableKeyboard();
        Assert.True(Program.Tap(key.gameObject));

        handler.DeactivateIpBox();
        Assert.False(Program.Tap(box.gameObject));
        handler.ActivateIpBox();
        Assert.True(Program.Tap(box.gameObject));
        // Switching the boxes back on leaves the keys active.
        Assert.True(key.gameObject.activeSelf);

        handler.hideKeyboard();
        Assert.All(handler.keyboardGO, k => Assert.False(k.gameObject.activeSelf));

        PrefabClass[] keys = handler.keyboardGO.ToArray();
        handler.ClearKeyboard();
        // ClearKeyboard destroys each key and drops the list. A destroyed key compares equal to
        // null through the stub's == operator.
        Assert.Null(handler.keyboardGO);
        Assert.All(keys, k => Assert.True(k == null));
    }
}
