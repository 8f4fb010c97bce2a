/*
 * Load and Command both end in Frame, which runs Start for scripts not yet started, then Update,
 * then clears the frame's input and prints one screen. After a command's frame, a quit request
 * wins over a pending scene request, and a scene request triggers Load. objects and started belong
 * to the current scene, and Load replaces them. Time, Input, Application and SceneManager are
 * static and shared with the scripts.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Plays the engine's part: builds each scene's objects by build index, calls Start and Update,
/// routes clicks, keys, touches and reachability, and prints what the screen holds.
/// </summary>
public class Host
{
    private readonly TextWriter output;
    private readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
    /// <summary>
    /// Creation order here is also the order in which scripts are called and objects are printed.
    /// </summary>
    private List<GameObject> objects = new List<GameObject>();

    public Host(TextWriter output)
    {
        this.output = output;
        // Statics outlive any one Host, so each new Host resets them: fixed 0.02 s frames, an
        // online network, no quit and no pending scene.
        Time.deltaTime = 0.02f;
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        Application.quitCalled = false;
        SceneManager.requestedScene = null;
    }

    public void Load(int index)
    {
        objects = new List<GameObject>();
        started.Clear();
        SceneManager.activeBuildIndex = index;
        // Clears the request that led here, or the next command would load this scene again; a
        // request made during this Load's own frame waits until after the next command's frame.
        SceneManager.requestedScene = null;
        Build(index);
        Frame();
    }

    public void Command(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (words.FirstOrDefault())
        {
            case "click":
                // Picks the first script on an active object that has a public method of that
                // name, and passes the remaining words as strings, so 'click ButtonClick exp'
                // calls ButtonClick("exp"); with no match, nothing runs.
                MonoBehaviour script = Scripts().FirstOrDefault(s => s.GetType().GetMethod(words[1]) != null);
                Call(script, words[1], words.Skip(2).ToArray());
                break;
            case "key":
                Input.keysDown.Add(Enum.Parse<KeyCode>(words[1]));
                break;
            case "touch":
                // Four numbers per finger, x, y, delta x, delta y: 'touch 100 100 0 0 200 100 50
                // 0' gives a still finger at (100, 100) and one at (200, 100) moved by (50, 0).
                float[] values = words.Skip(1).Select(w => float.Parse(w, CultureInfo.InvariantCulture)).ToArray();
                Input.touches = values.Chunk(4).Select(v => new Touch { position = new Vector2(v[0], v[1]), deltaPosition = new Vector2(v[2], v[3]) }).ToArray();
                break;
            case "online":
                Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
                break;
            case "offline":
                Application.internetReachability = NetworkReachability.NotReachable;
                break;
        }
        // Even an empty or unknown command runs a frame, so an empty line just advances time by
        // one frame.
        Frame();
        // Keys and touches last one frame, because Frame clears them after Update.
        if (Application.quitCalled)
        {
            output.WriteLine("quit");
        }
        else if (SceneManager.requestedScene is int next)
        {
            // Load prints its own screen, so a scene change yields two screens: the old scene's
            // last frame and the new scene's first.
            Load(next);
        }
    }

    /// <summary>
    /// Scenes without a case get only a MainScript; InternetChecker is added last in every scene,
    /// so in each frame it runs after the other scripts.
    /// </summary>
    private void Build(int index)
    {
        switch (index)
        {
            case 0:
                StartScript start = Script<StartScript>();
                start.buttonsPanel = Make("buttonsPanel");
                start.reposButton = Make("reposButton", false);
                start.loadingBar = Make("loadingBar", false);
                start.loadingBar.AddComponent<SimpleLoading>();
                start.internetPanel = Make("internetPanel", false);
                start.BG = Make("BG").AddComponent<Image>();
                start.nextBG = new Sprite { name = "nextBG" };
                start.EnterButton = MakeButton("EnterButton");
                start.exitButton = MakeButton("exitButton");
                break;
            case 1:
                MenuScript menu = Script<MenuScript>();
                menu.mf = Make("mf").AddComponent<Image>();
                menu.mf_index = Make("mf_index", false).AddComponent<Image>();
                menu.mfSprites = Sprites("mfSprites", 5);
                break;
            case 7:
                ImagePreviewScipt preview = Script<ImagePreviewScipt>();
                preview.canvas = Make("canvas");
                ImageParse parse = preview.canvas.AddComponent<ImageParse>();
                preview.canvas.AddComponent<Renderer>();
                parse.im = Make("mainImage").AddComponent<Image>();
                Script<ZoomScript>().mainImage = parse.im;
                preview.internetPanel = Make("internetPanel", false);
                preview.returnButton = MakeButton("returnButton");
                preview.info = Make("info").AddComponent<Text>();
                preview.loadText = Make("loadText");
                preview.loadText.AddComponent<SimpleLoading>();
                preview.buttons = Sprites("buttons", 4);
                Script<MainScript>();
                break;
            default:
                Script<MainScript>();
                break;
        }
        Script<InternetChecker>();
    }

    private GameObject Make(string name, bool active = true)
    {
        GameObject gameObject = new GameObject(name);
        gameObject.SetActive(active);
        objects.Add(gameObject);
        return gameObject;
    }

    private T Script<T>() where T : MonoBehaviour, new()
    {
        return Make(typeof(T).Name).AddComponent<T>();
    }

    private Button MakeButton(string name)
    {
        // The Image comes first because Button.image looks up an Image on the same object.
        GameObject button = Make(name);
        button.AddComponent<Image>();
        return button.AddComponent<Button>();
    }

    private static Sprite[] Sprites(string name, int count)
    {
        return Enumerable.Range(0, count).Select(i => new Sprite { name = name + "[" + i + "]" }).ToArray();
    }

    private IEnumerable<MonoBehaviour> Scripts()
    {
        return objects.Where(o => o.activeSelf).SelectMany(o => o.GetComponents<MonoBehaviour>()).ToList();
    }

    private void Frame()
    {
        // Every newly seen script gets Start before any Update runs. The second Scripts() call
        // comes after these Starts, so objects they activated are included, while the lazy
        // activeSelf test skips scripts whose object an earlier Update deactivated.
        foreach (MonoBehaviour script in Scripts().Where(s => started.Add(s)))
        {
            Call(script, "Start");
        }
        foreach (MonoBehaviour script in Scripts().Where(s => s.gameObject.activeSelf))
        {
            if (started.Add(script))
            {
                Call(script, "Start");
            }
            Call(script, "Update");
        }
        Input.keysDown.Clear();
        Input.touches = new Touch[0];
        Print();
    }

    private void Call(MonoBehaviour script, string name, params object[] arguments)
    {
        // Non-public methods are found too, since Start and Update are often private.
        MethodInfo method = script?.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        try
        {
            method?.Invoke(script, arguments);
        }
        catch (Exception e)
        {
            // Invoke wraps a script's exception, so the inner one is printed, and the frame
            // continues.
            Exception cause = e.InnerException ?? e;
            output.WriteLine("exception " + cause.GetType().Name + ": " + cause.Message);
        }
    }

    private void Print()
    {
        output.WriteLine("scene " + SceneManager.activeBuildIndex);
        foreach (GameObject gameObject in objects)
        {
            string line = gameObject.name + (gameObject.activeSelf ? " active" : " inactive");
            Sprite sprite = gameObject.GetComponent<Image>()?.sprite;
            string text = gameObject.GetComponent<Text>()?.text;
            RectTransform rect = gameObject.GetComponent<RectTransform>();
            if (sprite != null)
            {
                line += " sprite " + sprite.name;
            }
            if (text != null)
            {
                line += " text \"" + text.Split('\n')[0].TrimEnd('\r', ' ') + "\"";
            }
            line += Field("size", 0, rect.sizeDelta.x, rect.sizeDelta.y)
                + Field("position", 0, rect.position.x, rect.position.y, rect.position.z)
                + Field("scale", 1, rect.localScale.x, rect.localScale.y, rect.localScale.z)
                + Field("rotation", 0, rect.eulerAngles.x, rect.eulerAngles.y, rect.eulerAngles.z);
            output.WriteLine(line);
        }
    }

    private static string Field(string name, float unset, params float[] values)
    {
        // The comparison is exact: scale (1, 1, 0) prints because z differs from 1, and a value a
        // hair off its default prints even though it rounds to that default.
        if (values.All(v => v == unset))
        {
            return "";
        }
        return " " + name + " (" + string.Join(", ", values.Select(v => v.ToString("0.00", CultureInfo.InvariantCulture))) + ")";
    }
}
