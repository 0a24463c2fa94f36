/*
 * Plays a built Game. The constructor wakes the scene, enters play and runs one frame, so the
 * board holds syllables before any test clicks. Tests pick syllables through OnBoard, then read
 * the slots, the canPlay gate and WordFound, while frames of 0.1 s let delays run out.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameTests : SceneTest
{
    readonly Game game;

    public GameTests()
    {
        game = BuildGame();
        Play();
        game.goInGame();
        Frames(1);
    }

    void Pick(params string[] syllables)
    {
        foreach (string s in syllables) Click(OnBoard(s));
    }

    [Fact]
    public void SyllableButtonShowsPicksAndSkipsTheValidation()
    {
        ButtonWord gar = OnBoard("gar");
        Assert.Equal("GAR", gar.wordText.text);
        Assert.Same(gar.BtnOff, gar.setColors.elements[0].NormalSprite);
        Assert.Same(gar.BtnOn, gar.setColors.elements[0].PressedSprite);

        Click(gar);
        Assert.Same(game.sfx_clickSyll[0], AudioSource.lastClipPlayed);
        Assert.Equal("GAR", game.syllFound[0].wordText.text);
        Assert.Same(game.syllFound[0].BtnOn, game.syllFound[0].GetComponent<Image>().sprite);
        Assert.Equal(red, gar.GetComponent<Image>().color);
        Click(OnBoard("den"));
        Assert.Same(game.sfx_clickSyll[1], AudioSource.lastClipPlayed);
        Assert.False(game.canPlay);

        // A click while play is blocked clears the slots and gar's colour, but canPlay comes back
        // only after a frame, and only then does a click fill slot 0.
        Click(OnBoard("win"));
        Assert.Equal(string.Empty, game.syllFound[0].wordText.text);
        Assert.Equal(Color.white, gar.GetComponent<Image>().color);
        Assert.False(game.canPlay);
        Frames(1);
        Assert.True(game.canPlay);
        Click(OnBoard("win"));
        Assert.Equal("WIN", game.syllFound[0].wordText.text);
    }

    [Fact]
    public void PickedSyllablesMakeAWordFoundFoundAgainOrWrong()
    {
        WordFound shown = game.wordFound;
        Pick("gar", "den");
        Assert.True(shown.isFound);
        Assert.Equal(new[] { "GAR", "DEN" }, shown.syllables.Where(t => t.gameObject.activeSelf).Select(t => t.text));
        // After two frames the word is scaled up in colorFound. Twelve more frames, 1.2 s, reopen
        // play and empty the slots.
        Frames(2);
        Assert.True(shown.transform.localScale.x > 1);
        Assert.Equal(green, shown.syllables[0].color);
        Frames(12);
        Assert.True(game.canPlay);
        Assert.Equal(string.Empty, game.syllFound[1].wordText.text);

        // A repeated word is flagged isDuplicate, not isFound. An unknown pair sets neither flag
        // but still shows the joined word.
        Pick("gar", "den");
        Assert.True(shown.isDuplicate);
        Assert.False(shown.isFound);
        Frames(12);
        Pick("gar", "son");
        Assert.False(shown.isFound || shown.isDuplicate);
        Assert.Equal("garson", shown.word);
    }

    [Theory]
    [InlineData(2, 3, "garden", "GAR DEN", "UpperRight UpperLeft")]
    [InlineData(3, 3, "bandwagon", "BAN DWA GON", "UpperRight UpperCenter UpperLeft")]
    [InlineData(4, 2, "notebook", "NO TE BO OK", "UpperRight UpperCenter UpperCenter UpperLeft")]
    [InlineData(3, 3, "ice_cream", "ice_cream ice_cream", "UpperLeft UpperLeft")]
    public void FoundWordSplitsIntoAlignedSyllables(int numSyllables, int syllSize, string word, string texts, string alignments)
    {
        game.numSyllables = numSyllables;
        game.syllSize = syllSize;
        game.wordFound.word = word;
        game.wordFound.test = true;
        Frames(1);
        Text[] shown = game.wordFound.syllables.Where(t => t.gameObject.activeSelf).ToArray();
        Assert.Equal(texts, string.Join(" ", shown.Select(t => t.text)));
        Assert.Equal(alignments, string.Join(" ", shown.Select(t => t.alignment)));
    }
}
