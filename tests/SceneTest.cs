/*
 * Shared ground for every test class here. Beyond the engine reset, the constructor clears static
 * input, store, sign-in and sign-in event state so that no test inherits another's, and adds Prefs
 * and TextManager under the root. Helpers build the recurring widgets, from colour-state wrappers
 * to syllable buttons and a full Game, and drive time and clicks.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Builds objects as a scene holds them: under an inactive root, wired, then woken together.
/// Every test starts with an empty engine and its own preferences folder.
/// </summary>
public abstract class SceneTest : IDisposable
{
    protected readonly GameObject root;
    protected readonly Prefs prefs;
    protected static readonly Color red = new Color(1, 0, 0, 1), blue = new Color(0, 0, 1, 1), grey = new Color(0.5f, 0.5f, 0.5f, 1), green = new Color(0, 1, 0, 1);

    protected SceneTest()
    {
        Engine.Clear();
        root = new GameObject("Scene");
        root.SetActive(false);
        // A GUID per test keeps each run's preference files apart, and Dispose deletes the folder.
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "wordgame-tests", Guid.NewGuid().ToString("N"));
        AndroidPlugin.Core.onAmazonStore = false;
        Input.touches = new Touch[0];
        Input.mouseButtonsHeld = new bool[3];
        PluginUtils.shared.PlayServicesLogout();
        CollectionEventManager.eventGameServices_onSignInSucceeded = CollectionEventManager.eventGameServices_onSignInCanceled = null;
        prefs = Add<Prefs>("Prefs");
        Add<TextManager>("TextManager");
    }

    public void Dispose()
    {
        if (Directory.Exists(Application.persistentDataPath)) Directory.Delete(Application.persistentDataPath, true);
    }

    protected GameObject Child(string name, GameObject parent = null, bool active = true)
    {
        GameObject go = new GameObject(name);
        // A null parent means the scene root; passing active false keeps the object hidden even
        // after Play wakes the root.
        go.transform.SetParent((parent ?? root).transform);
        go.SetActive(active);
        return go;
    }

    protected T Add<T>(string name, GameObject parent = null) where T : Component, new()
    {
        return Child(name, parent).AddComponent<T>();
    }

    /// <summary>
    /// Wakes the scene and runs its first frame (Starts).
    /// </summary>
    protected void Play()
    {
        root.SetActive(true);
        Frames(1);
    }

    protected static void Frames(int count)
    {
        // Each frame advances 0.1 s, so Frames(5) spans a 0.5 s animation.
        for (int i = 0; i < count; i++) Engine.Frame(0.1f);
    }

    protected static void Click(Component c)
    {
        // Passes null event data, and the object must carry an AdvancedButton.
        c.GetComponent<AdvancedButton>().OnPointerClick(null);
    }

    protected static ColorState State(Color normal)
    {
        // Only the normal colour varies; the other states reuse the blue, red and grey that Colors
        // gives every element.
        return new ColorState { NormalColor = normal, HighlightedColor = blue, PressedColor = red, DisabledColor = grey };
    }

    /// <summary>
    /// A ButtonChangeChilds on the first graphic's object, one affected element a graphic.
    /// </summary>
    protected static ButtonChangeChilds Colors(params Graphic[] graphics)
    {
        // graphics must not be empty, because the wrapper goes on the first graphic's object.
        ButtonChangeChilds colors = graphics[0].gameObject.AddComponent<ButtonChangeChilds>();
        foreach (Graphic g in graphics)
            colors.elements.Add(new ElementsChildColors { GElement = g, Affected = true, NormalColor = Color.white, HighlightedColor = blue, PressedColor = red, DisabledColor = grey });
        return colors;
    }

    protected ButtonWord Syllable(string name, GameObject parent)
    {
        ButtonWord btn = Add<ButtonWord>(name, parent);
        btn.word = string.Empty;
        btn.wordText = Add<Text>("Text", btn.gameObject);
        btn.BtnOn = new Sprite();
        btn.BtnOff = new Sprite();
        Colors(btn.gameObject.AddComponent<Image>());
        AdvancedButton adv = btn.gameObject.AddComponent<AdvancedButton>();
        // StartClick is added before Click, so it runs first on each click.
        adv.OnClick.AddListener(btn.StartClick);
        adv.OnClick.AddListener(btn.Click);
        return btn;
    }

    /// <summary>
    /// Game with its hidden in-game panel: sixteen syllable buttons, four slots and the found word.
    /// </summary>
    protected Game BuildGame()
    {
        Game game = Add<Game>("Game");
        game.sfx_clickSyll = new[] { new AudioClip(), new AudioClip() };
        game.colorFound = green;
        game.colorAlreadyFound = blue;
        game.panInGame = Child("InGame", game.gameObject, false);
        // The board and the slots live under panInGame, which starts hidden.
        game.board = Enumerable.Range(0, 16).Select(i => Syllable("Syllable" + i, game.panInGame)).ToArray();
        game.syllFound = Enumerable.Range(0, 4).Select(i => Syllable("Slot" + i, game.panInGame)).ToArray();
        game.wordFound = Add<WordFound>("WordFound", game.panInGame);
        game.wordFound.syllables = Enumerable.Range(0, 4).Select(i => Add<Text>("Syll" + i, game.wordFound.gameObject)).ToList();
        return game;
    }

    protected static ButtonWord OnBoard(string syllable)
    {
        // Searches the board of Game.Instance; First throws if no button holds the syllable.
        return Game.Instance.board.First(b => b.word == syllable);
    }
}
