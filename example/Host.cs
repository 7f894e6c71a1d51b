using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

// The Unity player's part: holds the scenes, starts with the menu, runs frames and hands typed input
// to the game. Commands: wait S | tap NAME | goto NAME | goto X Y Z | axis NAME V | show
public static class Host
{
    public static void Main()
    {
        Start();
        string line;
        while ((line = System.Console.ReadLine()) != null)
        {
            System.Console.WriteLine("> " + line);
            Do(line);
        }
    }

    public static void Start()
    {
        Engine.RegisterScene("menu", MenuScene.Build);
        Engine.RegisterScene("game", GameScene.Build);
        Engine.AddLayer("Player", 9); // the project's layer settings: the player's own layer
        Engine.Load();
        Engine.Step();
    }

    public static void Do(string line)
    {
        string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return;
        string rest = string.Join(" ", w.Skip(1));
        switch (w[0])
        {
            case "wait":
                Engine.Run(Number(w[1]));
                break;
            case "tap":
                Tap(rest);
                break;
            case "goto":
                GameObject target = w.Length == 4 ? null : GameObject.Find(rest);
                if (w.Length != 4 && target == null) { Say("nothing called " + rest); break; }
                GameObject.Find("FPSController").transform.position = target != null
                    ? target.transform.position : new Vector3(Number(w[1]), Number(w[2]), Number(w[3]));
                Engine.Run(2 * Engine.FrameTime); // at least one fixed step, where triggers are checked
                break;
            case "axis":
                Engine.SetAxis(w[1], Number(w[2]));
                break;
            case "show":
                foreach (Text t in UnityEngine.Object.FindObjectsOfType<Text>())
                    if (t.enabled && t.text != "" && !Shrunk(t.transform)) Say(t.name + ": " + t.text);
                break;
            default:
                Say("commands: wait S | tap NAME | goto NAME | goto X Y Z | axis NAME V | show");
                break;
        }
    }

    static void Tap(string name)
    {
        GameObject go = GameObject.Find(name) ?? ByCaption(name);
        Button button = go == null ? null : go.GetComponent<Button>();
        EventTrigger trigger = go == null ? null : go.GetComponent<EventTrigger>();
        // An object with neither (an inventory entry): the first button inside it (its first stack).
        if (go != null && button == null && trigger == null) button = go.GetComponentInChildren<Button>();
        if (button == null && trigger == null) { Say("nothing to tap called " + name); return; }
        // As Unity's event system does, an exception in the click is logged and the game goes on.
        try
        {
            if (button != null) button.onClick.Invoke();
            else trigger.OnPointerClick(new PointerEventData(null));
        }
        catch (Exception e) { Debug.LogException(e); }
        Engine.Step();
    }

    // No object of that name: a control known by the caption it shows (the debug console's cells all
    // share one name): "CAPTION" taps its first button, "CAPTION/CHILD" the child of that name.
    static GameObject ByCaption(string name)
    {
        string[] p = name.Split('/');
        foreach (Text t in UnityEngine.Object.FindObjectsOfType<Text>())
            if (t.text == p[0] || t.text.StartsWith(p[0] + " "))
            {
                Transform b = p.Length > 1 ? t.transform.Find(p[1]) : t.GetComponentInChildren<Button>()?.transform;
                if (b != null) return b.gameObject;
            }
        return null;
    }

    // A UI piece scaled to nothing (as the game hides some buttons) is not seen.
    static bool Shrunk(Transform t) => t != null && (t.localScale == Vector3.zero || Shrunk(t.parent));

    static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    static void Say(string s) => System.Console.WriteLine(s);
}
