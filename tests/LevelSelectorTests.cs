/*
 * Tests the level and lock buttons of a LevelSelector placed beside a built Game. Level assembles
 * each button from five coloured graphics, state tables and a row of cards, and appends it to
 * selector.levels before the scene wakes. The tests check how a button draws itself, what a click
 * starts and what a locker shows.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelSelectorTests : SceneTest
{
    readonly LevelSelector selector;
    readonly Game game;

    public LevelSelectorTests()
    {
        game = BuildGame();
        selector = Add<LevelSelector>("LevelSelector");
        // There is one clip per level state, and the first test expects a Done level to take the
        // third.
        selector.levelStateSFX = new[] { new AudioClip(), new AudioClip(), new AudioClip() };
        selector.popupPackLocked = Child("PopupPackLocked", selector.gameObject, false);
        selector.textPackLocked = Add<Text>("Text", selector.popupPackLocked);
        selector.levels = new ButtonLevel[0];
        selector.lockers = new ButtonLock[0];
    }

    ButtonLevel Level(int num, LevelState state, int cards = 0, Difficulty difficulty = Difficulty.Medium)
    {
        ButtonLevel btn = Add<ButtonLevel>("Level", selector.gameObject);
        btn.numLevel = num;
        btn.levelState = state;
        btn.gameDifficulty = difficulty;
        // Order matters: element 1 is the icon whose sprite follows the state, and elements 2 and
        // 3 are the two texts stored in level.
        btn.btnColors = Colors(btn.gameObject.AddComponent<Image>(), Add<Image>("Icon", btn.gameObject), Add<Text>("Label", btn.gameObject), Add<Text>("Num", btn.gameObject), Add<Text>("Words", btn.gameObject));
        btn.level = new[] { (Text)btn.btnColors.elements[2].GElement, (Text)btn.btnColors.elements[3].GElement };
        // The three colour tables share one array indexed by state, so a Done level draws green.
        btn.btnColorsByState = btn.textLevelColorsByState = btn.textColorsByState = new[] { State(grey), State(Color.white), State(green) };
        btn.levelIcnByState = new[] { new Sprite(), new Sprite(), new Sprite() };
        // Each card wraps the card, back and icon images; the back is element 1 and the icon
        // element 2.
        btn.cards = Enumerable.Range(0, cards).Select(i => Colors(Add<Image>("Card", btn.gameObject), Add<Image>("Back", btn.gameObject), Add<Image>("Icon", btn.gameObject))).ToArray();
        btn.cardsIcn = new[] { new Sprite(), new Sprite(), new Sprite() };
        btn.cardsColor = btn.cardsIcnColor = new[] { State(red), State(green), State(blue) };
        btn.gameObject.AddComponent<AdvancedButton>().OnClick.AddListener(btn.Click);
        selector.levels = selector.levels.Append(btn).ToArray();
        return btn;
    }

    [Fact]
    public void LevelButtonDrawsItsStateAndUnlockedCardsFirst()
    {
        ButtonLevel btn = Level(7, LevelState.Done, 3);
        btn.maxCardPerLevel = 2;
        // Waking the root without running a frame lets the card flag be set before the first frame
        // draws the button.
        root.SetActive(true);
        // Level 7 is row 6 of the English table. Unlocking card 2 there puts icon 2 and the blue
        // back into card slot 0, slot 1 stays grey, and maxCardPerLevel 2 hides the third slot.
        prefs.pref_cardsData[(int)Lang.English][6, 2] = true;
        Frames(1);
        Assert.Equal("Level007", btn.name);
        Assert.Equal("LEVEL 7", btn.level[0].text + " " + btn.level[1].text);
        Assert.Equal(green, btn.GetComponent<Image>().color);
        Assert.Same(btn.levelIcnByState[2], ((Image)btn.btnColors.elements[1].GElement).sprite);
        Assert.Same(selector.levelStateSFX[2], btn.advBtn.clipSound);
        Assert.Same(btn.cardsIcn[2], ((Image)btn.cards[0].elements[2].GElement).sprite);
        Assert.Equal(blue, btn.cards[0].elements[1].GElement.color);
        Assert.Equal(grey, btn.cards[1].elements[1].GElement.color);
        Assert.False(btn.cards[2].gameObject.activeSelf);
    }

    [Fact]
    public void LevelClickStartsTheLevelUnlessLocked()
    {
        UI ui = Add<UI>("UI");
        ButtonLevel locked = Level(3, LevelState.Locked);
        ButtonLevel open = Level(2, LevelState.Unlocked);
        ButtonLevel hard = Level(1, LevelState.Unlocked, 0, Difficulty.Hard);
        ButtonLevel extrem = Level(1, LevelState.Unlocked, 0, Difficulty.Extrem);
        Play();
        // The locked level ignores its click, and so does the open one while ui.inAnim is set;
        // only after the flag clears does the panel show.
        Click(locked);
        ui.inAnim = true;
        Click(open);
        Assert.False(game.panInGame.activeSelf);
        ui.inAnim = false;
        Click(open);
        Assert.True(game.panInGame.activeSelf && game.canPlay);
        Assert.Equal(2, game.currentLevel);
        // Medium level 2 fills eight of the sixteen board buttons, and the rest keep an empty
        // word.
        Assert.Equal(new[] { "gar", "ket", "lic", "low", "mar", "pil", "ter", "win" }, game.board.Select(b => b.word).Where(w => w.Length > 0).OrderBy(w => w));

        // Hard words are three syllables of three letters, Extrem words four of two.
        foreach ((ButtonLevel level, string[] words, int size) in new[] { (hard, new[] { "butterfly", "wonderful", "carpenter", "forgotten" }, 3), (extrem, new[] { "decorate", "tomatoes", "potatoes", "renovate" }, 2) })
        {
            Click(level);
            Frames(1);
            // Cuts each word into chunks of the difficulty's size, so butterfly at size 3 gives
            // but, ter and fly. Four words fill 12 buttons on Hard and 16 on Extrem.
            string[] sylls = words.SelectMany(w => Enumerable.Range(0, w.Length / size).Select(i => w.Substring(i * size, size))).ToArray();
            Assert.Equal(sylls.OrderBy(w => w), game.board.Select(b => b.word).Where(w => w.Length > 0).OrderBy(w => w));
            // Picking the first word's syllables in order must find that word, and twelve frames
            // end the round before the next level.
            foreach (string syll in sylls.Take(words[0].Length / size)) Click(OnBoard(syll));
            Assert.True(game.wordFound.isFound);
            Assert.Equal(words[0], game.wordFound.word);
            Frames(12);
        }
    }

    [Fact]
    public void LockerShowsItsPriceAndOpensThePackPopup()
    {
        ButtonLock locker = Add<ButtonLock>("Locker", selector.gameObject);
        locker.lockPos = 20;
        locker.expPrice = 300;
        locker.cloverPrice = 40;
        locker.expRequired = Add<Text>("Exp", locker.gameObject);
        locker.cloversRequired = Add<Text>("Clovers", locker.gameObject);
        locker.gameObject.AddComponent<AdvancedButton>().OnClick.AddListener(locker.Click);
        selector.lockers = new[] { locker };
        Play();
        // The texts come from expPrice and cloverPrice, and the popup opened by the click repeats
        // the XP price.
        Assert.Equal("Locker002", locker.name);
        Assert.Equal("300 XP required", locker.expRequired.text);
        Assert.Equal("UNLOCK WITH 40", locker.cloversRequired.text);
        Click(locker);
        Assert.True(selector.popupPackLocked.activeSelf);
        Assert.Equal("Reach 300 XP to unlock this pack", selector.textPackLocked.text);
    }
}
