using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// One run of the game from PreLoad, driven by typed commands, one a line:
/// click NAME, type NAME TEXT, choose NAME N, drag NAME TARGET, wait SECONDS, show.
/// NAME is an object name or a path A/B/C; NAME#2 is the second match in depth-first order.
/// </summary>
public class Session
{
    // Held long enough to pass FRoleOC's long press (0.6 s of Time.time).
    const float LongPressTime = 0.8f;

    readonly TextWriter output;
    // How many of EngineHost.Errors are printed already.
    int errorsShown;

    public Session(TextWriter output)
    {
        this.output = output;
        EngineHost.Reset();
        EngineHost.SceneBuilder = Assets.BuildScene;
        EngineHost.PrefabBuilder = Assets.BuildPrefab;
        Guard(() => EngineHost.LoadFirstScene("PreLoad"));
        Frame();
        ShowErrors();
    }

    // Runs each line of input, then saves the prefs.
    public void Run(TextReader input)
    {
        string line;
        while ((line = input.ReadLine()) != null)
        {
            Do(line);
        }
        PlayerPrefs.Save();
        output.Flush();
    }

    // One command, then one frame (wait runs its own frames).
    public void Do(string line)
    {
        line = line.Trim();
        if (line.Length == 0 || line.StartsWith("#"))
        {
            return;
        }
        output.WriteLine("> " + line);
        int space = line.IndexOf(' ');
        string command = space < 0 ? line : line.Substring(0, space);
        string rest = space < 0 ? string.Empty : line.Substring(space + 1);
        switch (command)
        {
            case "click":
                Guard(() => Click(rest.Trim()));
                Frame();
                break;
            case "type":
                Guard(() => Type(rest));
                Frame();
                break;
            case "choose":
                Guard(() => Choose(rest.Trim()));
                Frame();
                break;
            case "drag":
                Drag(rest.Trim());
                break;
            case "wait":
                Wait(rest.Trim());
                break;
            case "show":
                output.Write(Show());
                Frame();
                break;
            default:
                output.WriteLine("unknown command " + command);
                break;
        }
        ShowErrors();
        output.Flush();
    }

    #region Commands
    void Click(string name)
    {
        GameObject go = Need(name);
        if (go == null)
        {
            return;
        }
        Button button = go.GetComponent<Button>();
        if (button != null)
        {
            button.onClick.Invoke();
            return;
        }
        PointerEventData data = Pointer();
        bool handled = ExecuteEvents.Execute(go, data, ExecuteEvents.pointerDownHandler);
        handled |= ExecuteEvents.Execute(go, data, ExecuteEvents.pointerUpHandler);
        handled |= ExecuteEvents.Execute(go, data, ExecuteEvents.pointerClickHandler);
        if (!handled)
        {
            output.WriteLine("nothing to click on " + name);
        }
    }

    // type NAME TEXT: TEXT is the rest of the line and may be empty.
    void Type(string rest)
    {
        int space = rest.IndexOf(' ');
        string name = space < 0 ? rest : rest.Substring(0, space);
        string text = space < 0 ? string.Empty : rest.Substring(space + 1);
        GameObject go = Need(name);
        if (go == null)
        {
            return;
        }
        InputField input = go.GetComponent<InputField>();
        if (input == null)
        {
            output.WriteLine("no input field " + name);
            return;
        }
        input.text = text;
    }

    // choose NAME N: a Dropdown's or a Slider's value.
    void Choose(string rest)
    {
        string[] parts = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (parts.Length != 2)
        {
            output.WriteLine("usage: choose NAME N");
            return;
        }
        GameObject go = Need(parts[0]);
        if (go == null)
        {
            return;
        }
        Dropdown dropdown = go.GetComponent<Dropdown>();
        Slider slider = go.GetComponent<Slider>();
        if (dropdown != null)
        {
            dropdown.value = int.Parse(parts[1], CultureInfo.InvariantCulture);
        }
        else if (slider != null)
        {
            slider.value = float.Parse(parts[1], CultureInfo.InvariantCulture);
        }
        else
        {
            output.WriteLine("no dropdown or slider " + parts[0]);
        }
    }

    // drag NAME TARGET: press on NAME, hold past the long press, drag, enter TARGET, release.
    void Drag(string rest)
    {
        string[] parts = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (parts.Length != 2)
        {
            output.WriteLine("usage: drag NAME TARGET");
            return;
        }
        GameObject go = Need(parts[0]);
        if (go == null)
        {
            return;
        }
        PointerEventData data = Pointer();
        ExecuteEvents.Execute(go, data, ExecuteEvents.pointerDownHandler);
        RunFor(LongPressTime);
        ExecuteEvents.Execute(go, data, ExecuteEvents.beginDragHandler);
        ExecuteEvents.Execute(go, data, ExecuteEvents.dragHandler);
        // The target may only be shown by the long press (the team slots are), so it is looked up now.
        GameObject target = Need(parts[1]);
        if (target != null)
        {
            data.pointerEnter = target;
            ExecuteEvents.Execute(target, data, ExecuteEvents.pointerEnterHandler);
            ExecuteEvents.Execute(go, data, ExecuteEvents.dragHandler);
        }
        ExecuteEvents.Execute(go, data, ExecuteEvents.endDragHandler);
        ExecuteEvents.Execute(go, data, ExecuteEvents.pointerUpHandler);
        Frame();
    }

    void Wait(string rest)
    {
        float seconds;
        if (!float.TryParse(rest, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
        {
            output.WriteLine("usage: wait SECONDS");
            return;
        }
        RunFor(seconds);
    }
    #endregion

    #region Looking at the world
    // An active object by name or path (A/B/C, ending at the object); NAME#2 is the second match.
    public GameObject Find(string nameOrPath)
    {
        int index = 1;
        int hash = nameOrPath.LastIndexOf('#');
        if (hash > 0 && int.TryParse(nameOrPath.Substring(hash + 1), out int n) && n > 0)
        {
            index = n;
            nameOrPath = nameOrPath.Substring(0, hash);
        }
        string[] parts = nameOrPath.Split('/');
        // A path that starts at a root wins over one that only ends the same way.
        List<GameObject> fromRoot = new List<GameObject>();
        List<GameObject> anywhere = new List<GameObject>();
        foreach (GameObject root in Roots())
        {
            Collect(root, parts, fromRoot, anywhere);
        }
        if (fromRoot.Count >= index)
        {
            return fromRoot[index - 1];
        }
        return anywhere.Count >= index ? anywhere[index - 1] : null;
    }

    // The scene name, then each active Text as "path: text", one a line.
    public string Show()
    {
        StringBuilder sb = new StringBuilder();
        sb.Append("scene: ").Append(EngineHost.CurrentScene).Append('\n');
        foreach (GameObject root in Roots())
        {
            ShowTexts(root, root.name, sb);
        }
        return sb.ToString();
    }

    void ShowTexts(GameObject go, string path, StringBuilder sb)
    {
        if (!go.activeSelf)
        {
            return;
        }
        Text text = go.GetComponent<Text>();
        if (text != null)
        {
            string s = text.text ?? string.Empty;
            sb.Append(path).Append(": ").Append(s.Replace("\r", "").Replace("\n", "\\n")).Append('\n');
        }
        Transform t = go.transform;
        for (int i = 0; i < t.childCount; i++)
        {
            GameObject child = t.GetChild(i).gameObject;
            ShowTexts(child, path + "/" + child.name, sb);
        }
    }

    static List<GameObject> Roots()
    {
        List<GameObject> roots = new List<GameObject>();
        foreach (GameObject go in EngineHost.Roots)
        {
            if (go != null && go.activeSelf)
            {
                roots.Add(go);
            }
        }
        return roots;
    }

    // Depth-first: fromRoot gets the objects at the full path from a root, anywhere those whose
    // path ends with it.
    static void Collect(GameObject go, string[] parts, List<GameObject> fromRoot, List<GameObject> anywhere)
    {
        if (go == null || !go.activeSelf)
        {
            return;
        }
        if (go.name == parts[parts.Length - 1] && EndsWith(go, parts))
        {
            anywhere.Add(go);
            if (Depth(go) == parts.Length - 1)
            {
                fromRoot.Add(go);
            }
        }
        Transform t = go.transform;
        for (int i = 0; i < t.childCount; i++)
        {
            Collect(t.GetChild(i).gameObject, parts, fromRoot, anywhere);
        }
    }

    static bool EndsWith(GameObject go, string[] parts)
    {
        Transform t = go.transform;
        for (int i = parts.Length - 1; i >= 0; i--)
        {
            if (t == null || t.gameObject.name != parts[i])
            {
                return false;
            }
            t = t.parent;
        }
        return true;
    }

    static int Depth(GameObject go)
    {
        int depth = 0;
        for (Transform t = go.transform.parent; t != null; t = t.parent)
        {
            depth++;
        }
        return depth;
    }
    #endregion

    #region Frames and events
    GameObject Need(string name)
    {
        GameObject go = Find(name);
        if (go == null)
        {
            output.WriteLine("no object " + name);
        }
        return go;
    }

    static PointerEventData Pointer()
    {
        return new PointerEventData(null);
    }

    // One frame; when it loads a scene, one more, so that the new scene has started (its Start
    // runs before its first frame, before a player could touch it).
    void Frame()
    {
        string scene = EngineHost.CurrentScene;
        Guard(EngineHost.Frame);
        if (EngineHost.CurrentScene != scene)
        {
            Guard(EngineHost.Frame);
        }
    }

    // Frames until that much game time has passed (at least one).
    void RunFor(float seconds)
    {
        float end = Time.time + seconds - EngineHost.DeltaTime / 2;
        do
        {
            Frame();
        } while (Time.time < end);
    }

    // Runs game code outside the engine's own calls (a Button's listeners); an exception is kept
    // with the engine's and the session goes on, as Unity logs it.
    static void Guard(Action action)
    {
        try
        {
            action();
        }
        catch (Exception e)
        {
            while (e is System.Reflection.TargetInvocationException && e.InnerException != null)
            {
                e = e.InnerException;
            }
            EngineHost.Errors.Add(e);
        }
    }

    // Prints the exceptions thrown since the last command: "! Type: message (at place)".
    void ShowErrors()
    {
        IList<Exception> errors = EngineHost.Errors;
        for (; errorsShown < errors.Count; errorsShown++)
        {
            Exception e = errors[errorsShown];
            string where = string.Empty;
            if (e.StackTrace != null)
            {
                where = " (" + e.StackTrace.Split('\n')[0].Trim() + ")";
            }
            output.WriteLine("! " + e.GetType().Name + ": " + e.Message + where);
        }
    }
    #endregion
}
