// Plays Unity's part for the game: loads the scene of Scene.cs, then reads commands from standard
// input, one a line, as a player's clicks, keys, tilt and contacts, and runs the frames.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Reads until a command quits the host or input ends. At end of input the loop stops with no
    /// quit yet, so Application.Quit is called here instead.
    /// </summary>
    public static void Main()
    {
        Scene.Load();
        string line;
        while (!Host.quitRequested && (line = Console.ReadLine()) != null)
            Commands.Run(line);
        if (!Host.quitRequested)
            Application.Quit();
    }
}

public static class Commands
{
    public static void Run(string line)
    {
        // Empty entries are removed, so repeated spaces separate words just as one space does, and
        // a blank line is ignored.
        var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return;
        float number = 0;
        // A number exists only for exactly two words whose second parses with the invariant
        // culture. For example, "wait 1.5" gives 1.5, which Host.Step turns into Math.Round(1.5 /
        // (1/60)) = 90 frames. "wait 1.5 x" fails the guard and is reported as unknown.
        bool hasNumber = w.Length == 2 && float.TryParse(w[1], NumberStyles.Float, CultureInfo.InvariantCulture, out number);
        switch (w[0])
        {
            // Words after the third are joined back with single spaces into one argument, so
            // "click A M some name" passes "some name".
            case "click" when w.Length >= 3: Click(w[1], w[2], w.Length > 3 ? string.Join(" ", w.Skip(3)) : null); break;
            case "key" when w.Length == 2 && Enum.TryParse(w[1], out KeyCode key): Host.PressKey(key); break;
            case "tilt" when hasNumber: Host.Tilt(number); break;
            case "touch" when w.Length == 2: Touch(w[1], false); break;
            case "zone" when w.Length == 2: Touch(w[1], true); break;
            case "wait" when hasNumber: Host.Step(number); break;
            case "show" when w.Length == 1: Show(); break;
            case "look" when w.Length == 2: Look(w[1]); break;
            case "gizmos" when w.Length == 1: Host.DrawGizmos(); break;
            case "quit" when w.Length == 1: Application.Quit(); break;
            default: Console.WriteLine("unknown command: " + line.Trim()); break;
        }
    }

    public static GameObject Find(string name)
    {
        // Returns the first match in creation order, or null. Several objects share the name
        // "coin", so only the first of them can be found this way.
        return Host.Objects.FirstOrDefault(g => g.name == name);
    }

    /// <summary>A UI button's OnClick: METHOD of a script on OBJECT, or GameObject.SetActive.</summary>
    static void Click(string objectName, string method, string arg)
    {
        var go = Find(objectName);
        if (go == null) { Console.WriteLine("unknown object: " + objectName); return; }
        var argObject = arg == null ? null : Find(arg);
        // Both the clicked object and the argument object are checked. If either has a Button that
        // is not interactable, the click stops before any method runs.
        foreach (var button in new[] { go, argObject }.Where(g => g != null).Select(g => g.GetComponent<Button>()))
            if (button != null && !button.interactable) { Console.WriteLine(button.name + " is not interactable"); return; }
        // Scripts come before the GameObject itself, so a script method of the same name is found
        // first.
        var targets = go.GetComponents<MonoBehaviour>().Cast<object>().Append(go);
        // A method matches on name and on parameter count: one when there is an argument, none
        // otherwise. The GameObject itself is accepted only for SetActive, so "click X SetActive
        // false" hides X.
        var call = targets.Select(t => (t, m: t.GetType().GetMethods().FirstOrDefault(m => m.Name == method && m.GetParameters().Length == (arg == null ? 0 : 1))))
            .FirstOrDefault(x => x.m != null && (x.t is MonoBehaviour || method == "SetActive"));
        if (call.m == null) { Console.WriteLine("unknown method: " + method + " on " + objectName); return; }
        try
        {
            var args = arg == null ? new object[0] : new[] { Convert(arg, argObject, call.m.GetParameters()[0].ParameterType) };
            call.m.Invoke(call.t, args);
        }
        catch (Exception e)
        {
            // A failing invoked method arrives wrapped, so its inner message is printed. A failed
            // conversion has no inner exception and prints its own message.
            Console.WriteLine("error: " + (e.InnerException ?? e).Message);
        }
    }

    static object Convert(string arg, GameObject argObject, Type type)
    {
        // This is the object found under the argument's name, and it is null when none has that
        // name.
        if (type == typeof(GameObject)) return argObject;
        if (typeof(Component).IsAssignableFrom(type)) return argObject == null ? null : argObject.GetComponent(type);
        // Any other parameter type is parsed from the text. For example, "true" becomes a bool and
        // "3" an int, and bad text throws into Click's catch.
        return System.Convert.ChangeType(arg, type, CultureInfo.InvariantCulture);
    }

    /// <summary>The player touches a new object with that tag; a zone is a tutorial trigger (_Utility).</summary>
    static void Touch(string tag, bool zone)
    {
        // Each call makes a fresh tagged object with a Collider, and nothing here destroys it
        // afterwards.
        var thing = new GameObject(tag) { tag = tag };
        thing.AddComponent<Collider>();
        if (zone) thing.AddComponent<_Utility>();
        var player = Find("Player");
        // Host.Touch refuses when either side lacks an enabled Collider or is inactive. Scene
        // builds Player inactive, so contacts fail until something activates it.
        if (player == null || !Host.Touch(player, thing))
            Console.WriteLine("no contact: the player is not active");
    }

    /// <summary>One line for an object: where it is, whether it is shown, and its text, image, animator flags and sound.</summary>
    static void Look(string name)
    {
        var go = Find(name);
        if (go == null) { Console.WriteLine("unknown object: " + name); return; }
        string line = go.name + " " + go.transform.position + (go.activeInHierarchy ? " shown" : " hidden");
        if (go.GetComponent<Text>() is Text text) line += " text " + text.text;
        if (go.GetComponent<Image>() is Image image)
            line += " sprite " + (image.sprite == null ? "none" : image.sprite.name) + " fill " + image.fillAmount.ToString("0.00", CultureInfo.InvariantCulture);
        if (go.GetComponent<Animator>() is Animator animator)
            line += " Jump " + animator.GetBool("Jump").ToString().ToLower() + " Slide " + animator.GetBool("Slide").ToString().ToLower();
        if (go.GetComponent<AudioSource>() is AudioSource source)
            line += " clip " + (source.clip == null ? "none" : source.clip.name) + (source.mute ? " muted" : " unmuted");
        Console.WriteLine(line);
    }

    static void Show()
    {
        Console.WriteLine("timeScale " + Time.timeScale.ToString(CultureInfo.InvariantCulture));
        var canvas = Find("mainCanvas").transform;
        // A screen is any direct child of mainCanvas whose own active flag is set. Its parents'
        // state is not considered here.
        Console.WriteLine("screens: " + string.Join(", ", Enumerable.Range(0, canvas.childCount).Select(canvas.GetChild)
            .Where(t => t.gameObject.activeSelf).Select(t => t.name)));
        // Every Text on an object active in the hierarchy is listed, in creation order.
        foreach (var text in Host.Objects.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<Text>()).Where(t => t != null))
            Console.WriteLine(text.name + ": " + text.text);
        var gm = _GameManager.Instance;
        // The loop counts fillBar but indexes powerUp with the same i. Scene builds four of each,
        // powerUp0 to powerUp3, each with its fillBar child.
        for (int i = 0; i < gm.fillBar.Length; i++)
            Console.WriteLine("bar " + i + ": " + gm.fillBar[i].fillAmount.ToString("0.00", CultureInfo.InvariantCulture) + (gm.powerUp[i].activeSelf ? " shown" : " hidden"));
    }
}
