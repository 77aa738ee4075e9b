using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The engine's part for this game: builds the two scenes in code with every public field wired,
/// and passes typed lines to the scripts' handlers, a frame at a time.
/// </summary>
public static class Scenes
{
    // A quarter of a second, so that frames add up to whole seconds exactly.
    public const float FrameSeconds = 0.25f;

    // The loaded scene's buttons, by the name of the handler that they click.
    public static readonly Dictionary<string, Action> Buttons = new Dictionary<string, Action>();

    public static void Register()
    {
        SceneManager.scenes["MainMenu"] = BuildMainMenu;
        SceneManager.scenes["Game"] = BuildGame;
    }

    private static void BuildMainMenu()
    {
        Buttons.Clear();
        var menu = new GameObject("Menu").AddComponent<MainMenu>();
        menu.CreditPanel = Panel("CreditPanel");
        new GameObject("Cursor").AddComponent<MouseMovement>();
        AddButtons(menu.PlayButton, menu.CredButton, menu.CredExit, menu.ExitButton);
    }

    private static void BuildGame()
    {
        Buttons.Clear();
        var mechObject = new GameObject("MiningMech");
        mechObject.AddComponent<AudioSource>();
        var mech = mechObject.AddComponent<MiningMech>();
        mech.Money = Label("Money");
        mech.Gold = Label("Gold");
        mech.HomePage = new GameObject("HomePage");
        mech.UpdatePage = new GameObject("UpdatePage");
        mech.MiningPowUpdateLevel = Label("MiningPowUpdateLevel", mech.UpdatePage);
        mech.MPCost = Label("MPCost", mech.UpdatePage);
        mech.AMUpdateLevel = Label("AMUpdateLevel", mech.UpdatePage);
        mech.AMCost = Label("AMCost", mech.UpdatePage);
        mech.BPUpdateLevel = Label("BPUpdateLevel", mech.UpdatePage);
        mech.BPCost = Label("BPCost", mech.UpdatePage);
        mech.GVUpdateLevel = Label("GVUpdateLevel", mech.UpdatePage);
        mech.GVCost = Label("GVCost", mech.UpdatePage);

        var pause = new GameObject("Pause").AddComponent<Pause>();
        pause.PausePanel = Panel("PausePanel");
        new GameObject("Cursor").AddComponent<MouseMovement>();

        var mineButton = new GameObject("MineButton");
        mineButton.AddComponent<AudioSource>();
        AddButtons(mech.SellGold, mech.MiningPowBuy, mech.AutoMineBuy, mech.BackPackBuy, mech.GoldValueBuy,
            mech.HandleHomePage, mech.HandleUpdatePage, pause.PauseButton, pause.ResumeGame, pause.GoToMainMenu);
        Buttons[nameof(mech.ScoringPoints)] = mech.ScoringPoints;
        Buttons[nameof(mech.ScoringPoints)] += mineButton.AddComponent<sound>().Sound;
    }

    private static void AddButtons(params Action[] handlers)
    {
        foreach (var handler in handlers)
        {
            Buttons[handler.Method.Name] = handler;
        }
    }

    private static Text Label(string name, GameObject parent = null)
    {
        return new GameObject(name, parent).AddComponent<Text>();
    }

    private static GameObject Panel(string name)
    {
        var panel = new GameObject(name);
        panel.SetActive(false);
        return panel;
    }

    /// <summary>
    /// Runs a handler's name, "wait SECONDS" or "mouse X Y", with its frames. A line that the
    /// loaded scene has nothing for returns false, and nothing happens.
    /// </summary>
    public static bool Run(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        var numbers = CultureInfo.InvariantCulture;
        if (words.Length == 2 && words[0] == "wait" && float.TryParse(words[1], numbers, out var seconds))
        {
            for (var frame = 0; frame < seconds / FrameSeconds; frame++)
            {
                Engine.Frame(FrameSeconds);
            }
            return true;
        }
        if (words.Length == 3 && words[0] == "mouse" && float.TryParse(words[1], numbers, out var x)
            && float.TryParse(words[2], numbers, out var y))
        {
            Input.mousePosition = new Vector3(x, y, 0);
        }
        else if (words.Length == 1 && Buttons.TryGetValue(words[0], out var click))
        {
            click();
        }
        else
        {
            return false;
        }
        Engine.Frame(FrameSeconds);
        return true;
    }

    /// <summary>
    /// The scene's name, its shown panels and pages, each shown Text with its text, the sounds
    /// played since the last look, and the cursor object's position.
    /// </summary>
    public static string Screen()
    {
        var shown = new List<string> { SceneManager.activeScene };
        foreach (var shownObject in GameObject.All.Where(o => o.activeInHierarchy))
        {
            var text = shownObject.GetComponent<Text>();
            var audio = shownObject.GetComponent<AudioSource>();
            if (text != null)
            {
                shown.Add(shownObject.name + ": " + text.text);
            }
            else if (shownObject.GetComponent<Component>() == null)
            {
                shown.Add(shownObject.name);
            }
            if (audio != null && audio.timesPlayed > 0)
            {
                shown.Add("sound from " + shownObject.name);
                audio.timesPlayed = 0;
            }
            if (shownObject.GetComponent<MouseMovement>() != null)
            {
                var position = shownObject.transform.position;
                shown.Add("cursor at " + position.x + "," + position.y);
            }
        }
        return string.Join(" | ", shown);
    }
}
