using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// One level: its words' syllables on the board, the syllables picked into the slots, and the word
/// they make checked against the level's words.
/// </summary>
public class Game : MonoBehaviour
{
    public static Game Instance;
    public static bool fromLevelSelector;

    public Difficulty gameDifficulty = Difficulty.Medium;
    public int currentLevel = 1;
    public bool modeTimeAttack;
    public bool canPlay;
    public int numSyllables = 2;
    public int syllSize = 3;
    public int wordsPerLevel = 4;
    public float timeValidWord = 1;

    public Color textColorBase = Color.white;
    public Color colorFound;
    public Color colorAlreadyFound;
    public AudioClip[] sfx_clickSyll;

    public GameObject panInGame;
    public ButtonWord[] board;
    public ButtonWord[] syllFound;
    public WordFound wordFound;

    private List<string> levelWords = new List<string>();
    private List<string> wordsFound = new List<string>();
    private List<ButtonWord> picked = new List<ButtonWord>();
    private IEnumerator validation;

    public Lang gameLang
    {
        get { return (Lang)Prefs.Instance.pref_lastLangUsed.val; }
    }

    void Awake()
    {
        Instance = this;
    }

    public static string langName(Lang lang)
    {
        return lang.ToString();
    }

    /// <summary>
    /// Words of 2 or 3 syllables are cut in threes, words of 4 in twos: the lists hold words of 6, 9
    /// and 8 letters.
    /// </summary>
    public static int checkSyllablesSize(Lang lang, int numSyllables)
    {
        return numSyllables == 4 ? 2 : 3;
    }

    public bool CheckNeedTimeAttack()
    {
        return modeTimeAttack;
    }

    public void goInGame()
    {
        numSyllables = gameDifficulty == Difficulty.Hard ? 3 : (gameDifficulty == Difficulty.Extrem ? 4 : 2);
        syllSize = checkSyllablesSize(gameLang, numSyllables);
        string wordsNum = (numSyllables * syllSize).ToString();
        TextAsset txt = Resources.Load("Dict/" + wordsNum + "/" + langName(gameLang) + wordsNum, typeof(TextAsset)) as TextAsset;

        // Level n holds the n-th slice of wordsPerLevel words of the list.
        levelWords = txt.text.Split('\n').Where(w => !string.IsNullOrEmpty(w)).Skip((currentLevel - 1) * wordsPerLevel).Take(wordsPerLevel).ToList();
        wordsFound.Clear();

        List<string> sylls = new List<string>();
        foreach (string w in levelWords)
        {
            for (int i = 0; i < numSyllables; i++)
            {
                sylls.Add(w.Substring(i * syllSize, syllSize));
            }
        }

        // Seeded by the level, so a level always deals its syllables the same way.
        System.Random rnd = new System.Random(currentLevel);
        for (int i = sylls.Count - 1; i > 0; i--)
        {
            int j = rnd.Next(i + 1);
            string s = sylls[i];
            sylls[i] = sylls[j];
            sylls[j] = s;
        }

        for (int i = 0; i < board.Length; i++)
        {
            board[i].setText(i < sylls.Count ? sylls[i] : string.Empty);
        }

        panInGame.SetActive(true);
        canPlay = true;
    }

    public void OnWordClick(ButtonWord btn)
    {
        ButtonWord slot = syllFound[picked.Count];
        slot.setText(btn.word);
        slot.setColors.switchColors(ButtonChangeChilds.buttonState.pressed);
        slot.setColors.stayActif = true;
        picked.Add(btn);

        if (picked.Count < numSyllables)
        {
            return;
        }

        string word = string.Concat(picked.Select(b => b.word));
        wordFound.isDuplicate = wordsFound.Contains(word);
        wordFound.isFound = !wordFound.isDuplicate && levelWords.Contains(word);
        if (wordFound.isFound)
        {
            wordsFound.Add(word);
        }
        wordFound.word = word;
        wordFound.ChangeWord();
        wordFound.goBumpWord();

        canPlay = false;
        StartCoroutine(validation = ValidWord());
    }

    IEnumerator ValidWord()
    {
        yield return new WaitForSeconds(timeValidWord);
        validation = null;
        SkipAnimValidWord();
    }

    /// <summary>
    /// Ends the validation at once; play comes back on the next frame, so the click that skips
    /// picks nothing.
    /// </summary>
    public void SkipAnimValidWord()
    {
        if (validation != null)
        {
            StopCoroutine(validation);
            validation = null;
        }

        foreach (ButtonWord b in picked)
        {
            b.setColors.stayActif = false;
            b.setColors.switchColors(ButtonChangeChilds.buttonState.normal);
        }
        foreach (ButtonWord slot in syllFound)
        {
            slot.setText(string.Empty);
            slot.setColors.stayActif = false;
            slot.setColors.switchColors(ButtonChangeChilds.buttonState.normal);
        }
        picked.Clear();

        StartCoroutine(ResumePlay());
    }

    IEnumerator ResumePlay()
    {
        yield return null;
        canPlay = true;
    }
}
