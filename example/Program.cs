// The start: does the engine's part for the game's scripts. It builds the objects the scenes would
// hold, wires their fields as the inspector would, runs frames, delivers clicks and prints the screens.
// Usage: dotnet run --project example -- <level> <syllable>...
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

static class Program
{
    /// <summary>
    /// Orange is the pressed colour of every coloured element and the colour of a word found again;
    /// grey marks disabled elements, and green marks a found word and is the last of the three
    /// level colours.
    /// </summary>
    static readonly Color grey = new Color(0.5f, 0.5f, 0.5f, 1), green = new Color(0.2f, 0.8f, 0.2f, 1), orange = new Color(1, 0.6f, 0, 1);

    static void Main(string[] args)
    {
        // The root stays inactive while every object is built and wired, so, as in Unity, no
        // script's Awake runs on half-set fields; activating it at the end wakes them all.
        GameObject scene = new GameObject("Scene");
        scene.SetActive(false);
        Add<UI>(scene, "UI");
        Add<Prefs>(scene, "Prefs");
        // TextManager's Awake reads Prefs.Instance to pick its language file, so Prefs has to be
        // awake before it; Prefs is added first.
        Add<TextManager>(scene, "TextManager");

        Home home = Add<Home>(scene, "Home");
        home.ask4rate = Add<Ask4Rate>(home.gameObject, "Ask4Rate");
        // The rating popup and the daily reward panel start hidden, and Print reports each one by
        // whether it is active.
        home.ask4rate.popup = Panel(home.gameObject, "PopupRate");
        home.go_dailyreward = Panel(home.gameObject, "DailyReward");
        DailyReward reward = home.dailyReward = home.go_dailyreward.AddComponent<DailyReward>();
        // Until something is saved under these keys, the reward reads DateTime.MinValue and rank
        // 0.
        reward.pref_timeToReset = new PlayerPreferenceDateTime("dailyRewardReset", DateTime.MinValue);
        reward.pref_rank = new PlayerPreference("dailyRewardRank", 0);
        // Three rank images, each with one coloured element and a label and a reward text under
        // it; Print pairs textsRank[i] with textsReward[i], so both arrays must keep the ranks'
        // order.
        reward.ranks = Enumerable.Range(1, 3).Select(i => Colors(Add<Image>(home.go_dailyreward, "Rank" + i), 1)).ToArray();
        reward.textsRank = reward.ranks.Select(r => Add<Text>(r.gameObject, "Label")).ToArray();
        reward.textsReward = reward.ranks.Select(r => Add<Text>(r.gameObject, "Reward")).ToArray();
        reward.arrows = Enumerable.Range(0, 4).Select(i => Panel(home.go_dailyreward, "Arrow" + i)).ToArray();

        LevelSelector selector = Add<LevelSelector>(scene, "LevelSelector");
        // One clip for each level state, in the order locked, open, done.
        selector.levelStateSFX = new[] { new AudioClip { name = "locked" }, new AudioClip { name = "open" }, new AudioClip { name = "done" } };
        selector.popupPackLocked = Panel(selector.gameObject, "PopupPackLocked");
        selector.textPackLocked = Add<Text>(selector.popupPackLocked, "Text");
        LevelState[] states = { LevelState.Done, LevelState.Unlocked, LevelState.Locked };
        // Levels 1, 2 and 3 start as Done, Unlocked and Locked; numLevel is i + 1 because Select's
        // index starts at 0.
        selector.levels = states.Select((s, i) => LevelButton(selector.gameObject, i + 1, s)).ToArray();
        ButtonLock locker = Add<ButtonLock>(selector.gameObject, "Locker");
        // With LevelSelector.lockerPos at 10, lockPos 10 makes this locker number 10 / 10 = 1.
        locker.lockPos = 10;
        locker.expPrice = 500;
        locker.cloverPrice = 100;
        locker.expRequired = Add<Text>(locker.gameObject, "Exp");
        locker.cloversRequired = Add<Text>(locker.gameObject, "Clovers");
        // The AdvancedButton's ui field is left null, so its animation check never blocks a click
        // here.
        locker.gameObject.AddComponent<AdvancedButton>().OnClick.AddListener(locker.Click);
        selector.lockers = new[] { locker };

        Game game = Add<Game>(scene, "Game");
        game.sfx_clickSyll = new[] { new AudioClip { name = "syllable1" }, new AudioClip { name = "syllable2" } };
        game.textColorBase = Color.white;
        game.colorFound = green;
        game.colorAlreadyFound = orange;
        game.panInGame = Panel(game.gameObject, "InGame");
        // At Medium difficulty a level has 4 words of 2 syllables, so its 8 syllables fill the 8
        // board buttons exactly; the 4 slots cover the 4-syllable words of Extrem.
        game.board = Enumerable.Range(0, 8).Select(i => Syllable(game.panInGame, "Syllable" + i, true)).ToArray();
        game.syllFound = Enumerable.Range(0, 4).Select(i => Syllable(game.panInGame, "Slot" + i, false)).ToArray();
        game.wordFound = Add<WordFound>(game.panInGame, "WordFound");
        game.wordFound.syllables = Enumerable.Range(0, 4).Select(i => Add<Text>(game.wordFound.gameObject, "Syll" + i)).ToList();

        // Activation wakes every script; one frame then lets their Start methods run, so Home
        // counts this launch and the level buttons get their colours before the first print.
        scene.SetActive(true);
        Frames(1);
        Print("Start");
        // Without arguments, only the start screen is printed.
        if (args.Length == 0)
        {
            return;
        }

        // The level is matched on the text of its number, so "2" finds level 2 but "02" finds
        // nothing.
        ButtonLevel level = selector.levels.FirstOrDefault(l => l.numLevel.ToString() == args[0]);
        if (level == null)
        {
            Console.WriteLine("No level " + args[0] + " on the map: levels 1 to " + selector.levels.Length);
            return;
        }
        Click(level.gameObject);
        Frames(1);
        Print("Click level " + args[0]);

        foreach (string syll in args.Skip(1))
        {
            // Syllables match without regard to case, and the first board button holding that
            // syllable wins.
            ButtonWord btn = game.board.FirstOrDefault(b => string.Equals(b.word, syll, StringComparison.OrdinalIgnoreCase));
            if (btn == null)
            {
                Console.WriteLine("No syllable " + syll + " on the board");
                continue;
            }
            Click(btn.gameObject);
            // This prints right after the click and before any frame, so the slots show the pick
            // and, once a word is complete, its verdict; the sound named is AudioSource's last
            // clip played.
            Print("Click " + syll.ToUpper() + " (sound " + AudioSource.lastClipPlayed.name + ")");
            // Fifteen frames of 0.1 make 1.5, which is past Game's timeValidWord of 1, so a
            // completed word's validation ends and play resumes before the next syllable.
            Frames(15);
        }
    }

    static void Print(string step)
    {
        Console.WriteLine("== " + step);
        Prefs prefs = Prefs.Instance;
        Home home = Home.Instance;
        Console.WriteLine("Launches " + prefs.pref_nbLaunch.val + ", clovers " + prefs.pref_nbClovers.val + ", rating popup " + (home.ask4rate.popup.activeSelf ? "shown" : "hidden"));
        DailyReward reward = home.dailyReward;
        // The ranks are listed only while the reward panel is open.
        Console.WriteLine("Daily reward: rank " + reward.pref_rank.val + (home.go_dailyreward.activeSelf
            ? " | " + string.Join(" | ", reward.textsRank.Select((t, i) => t.text + " " + reward.textsReward[i].text))
            : ", panel closed"));
        foreach (ButtonLevel level in LevelSelector.Instance.levels)
        {
            // level[0] and level[1] are the texts that LevelButton took from colour elements 2 and
            // 3.
            Console.WriteLine(level.name + ": " + level.level[0].text + " " + level.level[1].text + " (" + level.levelState + ")");
        }
        foreach (ButtonLock locker in LevelSelector.Instance.lockers)
        {
            Console.WriteLine(locker.name + ": " + locker.expRequired.text + ", " + locker.cloversRequired.text);
        }
        Game game = Game.Instance;
        // Board, slots and word are printed only once a level is open.
        if (!game.panInGame.activeSelf)
        {
            return;
        }
        // Board buttons left without a syllable have empty text and are skipped.
        Console.WriteLine("Board: " + string.Join(" ", game.board.Select(b => b.wordText.text).Where(t => t.Length > 0)));
        // Only the first numSyllables slots count, each padded to syllSize; with 3-letter
        // syllables an empty slot prints as [   ] and a filled one as [abc].
        Console.WriteLine("Slots: " + string.Join(" ", game.syllFound.Take(game.numSyllables).Select(s => "[" + s.wordText.text.PadRight(game.syllSize) + "]")));
        WordFound found = game.wordFound;
        // No word is printed until a full word has been picked.
        if (!string.IsNullOrEmpty(found.word))
        {
            // isFound is tested first, then isDuplicate; when neither is set, the word is not one
            // of the level's words.
            Console.WriteLine("Word: " + string.Join(" ", found.syllables.Where(s => s.gameObject.activeSelf).Select(s => s.text))
                + (found.isFound ? " (found)" : found.isDuplicate ? " (found again)" : " (wrong)"));
        }
    }

    static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            Engine.Frame(0.1f);
        }
    }

    static void Click(GameObject target)
    {
        // This calls the handler directly, with no event system; AdvancedButton still drops the
        // click when it is disabled or not interactable, and the target must carry an
        // AdvancedButton.
        target.GetComponent<AdvancedButton>().OnPointerClick(new PointerEventData());
    }

    static GameObject Child(GameObject parent, string name)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent.transform);
        return go;
    }

    static T Add<T>(GameObject parent, string name) where T : Component, new()
    {
        return Child(parent, name).AddComponent<T>();
    }

    static GameObject Panel(GameObject parent, string name)
    {
        GameObject go = Child(parent, name);
        // Panels start inactive, like closed screens.
        go.SetActive(false);
        return go;
    }

    /// <summary>
    /// A ButtonChangeChilds on the graphic's object whose first element is that graphic and the
    /// others new texts below it.
    /// </summary>
    static ButtonChangeChilds Colors(Graphic first, int count)
    {
        ButtonChangeChilds colors = first.gameObject.AddComponent<ButtonChangeChilds>();
        for (int i = 0; i < count; i++)
        {
            // Element 0 is the graphic itself; for count 5, the others are new Texts named
            // Element1 to Element4 under it.
            Graphic g = i == 0 ? first : Add<Text>(first.gameObject, "Element" + i);
            // Each element is white at rest, orange when pressed and grey when disabled.
            colors.elements.Add(new ElementsChildColors { GElement = g, Affected = true, NormalColor = Color.white, HighlightedColor = Color.white, PressedColor = orange, DisabledColor = grey });
        }
        return colors;
    }

    static ColorState State(Color c)
    {
        return new ColorState { NormalColor = c, HighlightedColor = c, PressedColor = orange, DisabledColor = grey };
    }

    static ButtonLevel LevelButton(GameObject parent, int num, LevelState state)
    {
        ButtonLevel btn = Add<ButtonLevel>(parent, "Level");
        btn.numLevel = num;
        btn.levelState = state;
        btn.cards = new ButtonChangeChilds[0];
        btn.btnColors = Colors(btn.gameObject.AddComponent<Image>(), 5);
        // Element 1 becomes an Icon image in place of the Text made for it; that Text stays a
        // child but leaves the list.
        btn.btnColors.elements[1].GElement = Add<Image>(btn.gameObject, "Icon");
        // These casts hold because Colors makes every element after the first a Text, and only
        // element 1 was replaced.
        btn.level = new[] { (Text)btn.btnColors.elements[2].GElement, (Text)btn.btnColors.elements[3].GElement };
        btn.wordFound = (Text)btn.btnColors.elements[4].GElement;
        // One colour set for each level state, shared by the button, its level texts and its other
        // texts.
        ColorState[] byState = { State(grey), State(Color.white), State(green) };
        btn.btnColorsByState = btn.textLevelColorsByState = btn.textColorsByState = byState;
        btn.levelIcnByState = new[] { new Sprite { name = "lock" }, new Sprite { name = "play" }, new Sprite { name = "star" } };
        btn.gameObject.AddComponent<AdvancedButton>().OnClick.AddListener(btn.Click);
        return btn;
    }

    static ButtonWord Syllable(GameObject parent, string name, bool onBoard)
    {
        ButtonWord btn = Add<ButtonWord>(parent, name);
        btn.word = string.Empty;
        btn.wordText = Add<Text>(btn.gameObject, "Text");
        btn.BtnOn = new Sprite { name = "on" };
        btn.BtnOff = new Sprite { name = "off" };
        btn.BtnTaOn = new Sprite { name = "timeAttackOn" };
        btn.BtnTaOff = new Sprite { name = "timeAttackOff" };
        Colors(btn.gameObject.AddComponent<Image>(), 1);
        // Only board buttons take clicks; slots only show the picked syllables and get no
        // AdvancedButton.
        if (onBoard)
        {
            AdvancedButton adv = btn.gameObject.AddComponent<AdvancedButton>();
            // UnityEvent calls its listeners in the order they were added, so StartClick runs
            // before Click.
            adv.OnClick.AddListener(btn.StartClick);
            adv.OnClick.AddListener(btn.Click);
        }
        return btn;
    }
}
