/*
 * Gathers syllable statistics in the editor for one language and word length. Ticking
 * checkOccurrences makes Update call CheckOccurrences once and then clear the flag.
 * CheckOccurrences loads a syllable list and a word list from Resources and cuts each word into
 * fixed-size syllables. For every syllable it counts the words that contain it and records which
 * listed syllables sit directly to its left and right, filling syllInfo. It then builds syllWeight
 * from those counts.
 */
using UnityEngine;
using System.Collections.Generic;

[ExecuteInEditMode]
public class DictionaryEditor : MonoBehaviour {
    public bool addToResources;
    public bool removeFromResources;

    [Header ("Clean Words File")]
    public bool vireLaTrad;
    public bool splitTrad;
    public bool cleanSpecialChar;
    public bool cleanWordsFile;
    

    [Header ("Split Words")]
    public bool splitWords;

    [Header ("Create Syllables Files")]
    public bool createSyllDiff;

    public bool checkOccurrences;

    private bool checkWordSyllables;

    public bool createNbWordsFiles;

    [Header("Parametters")]
    public Lang gameLang = Lang.English;
    public Difficulty gameDifficulty = Difficulty.Medium;
    /// <summary>
    /// Selects the resource folders and the word-list number used by CheckOccurrences.
    /// </summary>
    [Range(2, 4)]
    public int numSyllables = 2;
    /// <summary>
    /// Overwritten by CheckOccurrences from Game.checkSyllablesSize, so a value set in the
    /// inspector does not survive a run.
    /// </summary>
    public int syllSize = 3;

    [Header("Add/Remove Word")]
    public string word = string.Empty;

    public string charSplitTrad = " - ";

    /// <summary>
    /// One SyllInfo per non-empty syllable line, in file order, rebuilt on each run.
    /// </summary>
    public List<SyllInfo> syllInfo = new List<SyllInfo>();
    public List<int> syllWeight = new List<int>();

    private List<string> wordCut = new List<string>();

    /// <summary>
    /// Under ExecuteInEditMode, Update runs on editor changes, so the flag works as a one-shot
    /// button.
    /// </summary>
    void Update () {
        if (checkOccurrences) {
            CheckOccurrences ();
            checkOccurrences = false;
        }
    }

    public void CheckOccurrences () {
        // numSyllables maps to a folder and a word-list number: 2 gives Medium and 6, 3 gives Hard
        // and 9, and any other value gives Extrem and 8.
        string diffName = (numSyllables == 2  ? "Medium" : (numSyllables == 3  ? "Hard" : "Extrem"));
        string wordsNum = (numSyllables == 2  ? "6" : (numSyllables == 3  ? "9" : "8"));

        // Example: at 2 syllables this loads Dict/Syllables/Medium/<lang>syll6 and Dict/6/<lang>6,
        // where <lang> is the result of Game.langName.
        TextAsset syllablesFile = Resources.Load("Dict/Syllables/" + diffName + "/" + Game.langName(gameLang) + "syll" + wordsNum, typeof(TextAsset)) as TextAsset;
        TextAsset wordsFile = Resources.Load ("Dict/" + wordsNum + "/" + Game.langName(gameLang) + wordsNum, typeof(TextAsset)) as TextAsset;

        syllSize = Game.checkSyllablesSize(gameLang, numSyllables);

        // If either resource is missing, nothing is cleared or rebuilt, and the previous syllInfo
        // and syllWeight stay.
        if (syllablesFile != null && wordsFile != null) {
            // Empty lines, including a trailing one after the last newline, are skipped below.
            string[] allSyllables = syllablesFile.text.Split ("\n"[0]);
            string[] allWords = wordsFile.text.Split ("\n"[0]);
            syllInfo.Clear ();
            syllWeight.Clear ();
            for (int i = 0; i < allSyllables.Length; i++) { // For all the syllables
                if (!string.IsNullOrEmpty (allSyllables[i])) {
                    SyllInfo si = new SyllInfo ();

                    SyllablesCount syllable = new SyllablesCount ();
                    syllable.syllable = allSyllables [i];
                    // Occurrence starts at 1 and gains 1 per matching word, so it is one more than
                    // the number of words that contain the syllable.
                    syllable.occurrence = 1;

                    List<SyllablesCount> left = new List<SyllablesCount>();
                    List<SyllablesCount> right = new List<SyllablesCount>();
                    List<string> leftSyll = new List<string>();
                    List<int> leftOccr = new List<int>();
                    List<string> rightSyll = new List<string>();
                    List<int> rightOccr = new List<int>();

                    for (int j = 0; j < allWords.Length; j++) { // Through all the words of the selected number of syllables

                        if (!string.IsNullOrEmpty (allWords[j])) { 

                            // Each word is cut into numSyllables pieces of syllSize characters, so
                            // a word must be at least syllSize*numSyllables long or Substring
                            // throws. syll3 and syll4 stay empty when those positions are not
                            // used.
                            string syll1 = allWords [j].Substring (0, syllSize);
                            string syll2 = allWords [j].Substring (syllSize, syllSize);
                            string syll3 = (numSyllables >= 3 ? allWords [j].Substring (syllSize * 2, syllSize) : string.Empty);
                            string syll4 = (numSyllables == 4 ? allWords [j].Substring (syllSize * 3, syllSize) : string.Empty);

                            // A word that contains the syllable more than once still adds only 1
                            // here.
                            if (syll1 == allSyllables [i] || syll2 == allSyllables [i] || syll3 == allSyllables [i] || syll4 == allSyllables [i]) { // If the syllable we are checking is in the same word
                                syllable.occurrence++;
                                // For each listed syllable k, this checks whether k is a direct
                                // neighbour of syllable i in this word. A neighbour that is not in
                                // the syllable list is never recorded.
                                for (int k = 0; k < allSyllables.Length; k++) {
                                    if (!string.IsNullOrEmpty (allSyllables [k])) { // Search for left/right
                                        SyllablesCount _left = new SyllablesCount ();
                                        SyllablesCount _right = new SyllablesCount ();
 
                                        if (allSyllables[i] == syll1 && syll2 == allSyllables[k]) { // if first syllable, no need to check if left syllable
                                            _right.syllable = syll2;
                                            _right.occurrence = 1;

                                        }

                                        if (allSyllables[i] == syll2) { // if allSyllables [i] == syll2, there is 2 possibilities : 1st is syll1, 2nd is syll3 
                                            if (syll1 == allSyllables[k] || syll3 == allSyllables[k]){
                                                if (syll1 == allSyllables[k]){
                                                    _left.syllable = syll1;
                                                    _left.occurrence = 1;
                                                } else {
                                                    _right.syllable = syll3;
                                                    _right.occurrence = 1;
                                                }
                                            }
                                        }

                                        if (allSyllables[i] == syll3) { // if allSyllables [i] == syll3, there is 2 possibilities : 1st is syll2, 2nd is syll4
                                            if (syll2 == allSyllables[k] || syll4 == allSyllables[k]){
                                                if (syll2 == allSyllables[k]){
                                                    _left.syllable = syll2;
                                                    _left.occurrence = 1;
                                                } else {
                                                    _right.syllable = syll4;
                                                    _right.occurrence = 1;
                                                }
                                            }
                                        }

                                        if (allSyllables[i] == syll4 && syll3 == allSyllables[k]) { // if last syllable, only the left syllable (syll3) is checked
                                            _left.syllable = syll3;
                                            _left.occurrence = 1;
                                        }

                                        // rightSyll and rightOccr mirror right by index, so
                                        // IndexOf on the string finds the matching entry. A new
                                        // neighbour starts at 1, and each repeat adds 1. Example:
                                        // if "def" follows the syllable in three words, right
                                        // holds one "def" entry with occurrence 3.
                                        if (!string.IsNullOrEmpty (_right.syllable)) {
                                            if (rightSyll.Contains(_right.syllable)) {
                                                rightOccr[rightSyll.IndexOf(_right.syllable)] ++;
                                                right[rightSyll.IndexOf(_right.syllable)].occurrence ++;
                                            } else {
                                                rightSyll.Add(_right.syllable);
                                                rightOccr.Add(_right.occurrence);
                                                right.Add(_right);
                                            }
                                        }

                                        if (!string.IsNullOrEmpty (_left.syllable)) {
                                            if (leftSyll.Contains(_left.syllable)) {
                                                leftOccr[leftSyll.IndexOf(_left.syllable)] ++;
                                                left[leftSyll.IndexOf(_left.syllable)].occurrence ++;
                                            } else {
                                                leftSyll.Add(_left.syllable);
                                                leftOccr.Add(_left.occurrence);
                                                left.Add(_left);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    si.syllable = syllable;
                    si.leftSyllable = left;
                    si.rightSyllable = right;

                    syllInfo.Add (si);
                }
            }   

            for (int c = 0; c < syllInfo.Count; c ++) {
                // Example: occurrence 4 (three words), 2 distinct left neighbours and 1 distinct
                // right neighbour give a weight of 4 + 2 + 1 = 7.
                int weight = syllInfo[c].syllable.occurrence + syllInfo[c].leftSyllable.Count + syllInfo[c].rightSyllable.Count;
                
                // Each weight is added as many times as its value, so the list grows by the square
                // of each weight.
                for (int d = 0; d < weight; d++) {
                    syllWeight.Add(weight);
                }
            }
        }
    }
}

/// <summary>
/// Serializable so that Unity can show the syllable and its count in the inspector inside the
/// SyllInfo lists.
/// </summary>
[System.Serializable]
public class SyllablesCount {
    public string syllable;
    public int occurrence;
}

/// <summary>
/// One syllable with its occurrence count and its distinct left and right neighbours, each holding
/// the number of words that had that pairing.
/// </summary>
[System.Serializable]
public class SyllInfo {
    public SyllablesCount syllable;
    public List<SyllablesCount> leftSyllable = new List<SyllablesCount>();
    public List<SyllablesCount> rightSyllable = new List<SyllablesCount>();
}
