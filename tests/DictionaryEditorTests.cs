/*
 * Drives DictionaryEditor through its checkOccurrences flag, which the editor clears after one
 * frame, and checks the per-syllable counts, neighbour lists and weight list that the second pass
 * builds.
 */
using System.Linq;
using Xunit;

public class DictionaryEditorTests : SceneTest
{
    [Fact]
    public void CheckOccurrencesCountsSyllablesNeighboursAndWeights()
    {
        DictionaryEditor editor = Add<DictionaryEditor>("Editor");
        Play();
        editor.checkOccurrences = true;
        Frames(1);
        Assert.False(editor.checkOccurrences);
        editor.checkOccurrences = true;
        Frames(1);
        Assert.Equal(14, editor.syllInfo.Count);
        SyllInfo gar = editor.syllInfo[0];
        Assert.Equal("gar", gar.syllable.syllable);
        Assert.Equal(3, gar.syllable.occurrence);
        Assert.Equal(new[] { "den", "lic" }, gar.rightSyllable.Select(s => s.syllable));
        Assert.Empty(gar.leftSyllable);
        Assert.Equal(new[] { "gar" }, editor.syllInfo[1].leftSyllable.Select(s => s.syllable));
        // gar and win weigh 5, the twelve others 3; each weight is listed as many times as it is.
        Assert.Equal(2 * 5 + 12 * 3, editor.syllWeight.Count);
        Assert.Equal(2 * 25 + 12 * 9, editor.syllWeight.Sum());
    }
}
