// The start: does the engine host's part. It registers the scenes, loads scene 0, and reads one
// command a line from standard input until it ends.
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Game
{
    static void Main()
    {
        Start();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Run(line);
        }
    }

    public static void Start()
    {
        Engine.AddScene("Splash", Scenes.Splash);
        Engine.AddScene("MainMenu", Scenes.MainMenu);
        Engine.AddScene("Level1", Scenes.Level1);
        SceneManager.LoadScene(0);
        Engine.Frame();
    }

    /// <summary>Runs one typed command; each runs at least one frame.</summary>
    public static void Run(string line)
    {
        string[] words = line.Trim().Split(' ');
        string arg = words.Length > 1 ? words[1] : "";
        switch (words[0])
        {
            case "click":
                Button button = Find<Button>(arg, b => b.interactable);
                if (button != null) button.onClick.Invoke(); else Console.WriteLine("no active button " + arg);
                break;
            case "key":
                if (arg == "escape") Engine.PressKey(KeyCode.Escape);
                break;
            case "wait":
                int frames = (int)Math.Round(Number(arg) / Time.fixedDeltaTime);
                for (int i = 1; i < frames; i++) Engine.Frame();
                break;
            case "slide":
                Slider slider = Find<Slider>(arg, s => true);
                if (slider != null) slider.value = Number(words[2]); else Console.WriteLine("no active slider " + arg);
                break;
            case "enter":
            case "exit":
                GameObject player = GameObject.FindGameObjectWithTag("Player");
                Collider trigger = Find<Collider>(arg, c => true);
                if (player == null || trigger == null) Console.WriteLine("no player or trigger " + arg);
                else if (words[0] == "enter") Engine.EnterTrigger(player.GetComponent<Collider>(), trigger.gameObject);
                else Engine.ExitTrigger(player.GetComponent<Collider>(), trigger.gameObject);
                break;
            case "speed":
                for (Transform t = GameObject.FindGameObjectWithTag("Player").transform; t != null; t = t.parent)
                {
                    if (t.GetComponent<Rigidbody>() != null)
                    {
                        t.GetComponent<Rigidbody>().velocity = new Vector3(Number(arg), 0, 0);
                        break;
                    }
                }
                break;
            case "show":
                foreach (GameObject go in Engine.All())
                    if (go.transform.parent == null) Show(go, "");
                break;
            default:
                Console.WriteLine("unknown command: " + line);
                break;
        }
        Engine.Frame();
    }

    static float Number(string text) { return float.Parse(text, CultureInfo.InvariantCulture); }

    /// <summary>The first active object named name whose component T passes the test.</summary>
    static T Find<T>(string name, Func<T, bool> test) where T : Component
    {
        foreach (GameObject go in Engine.All())
        {
            T c = go.GetComponent<T>();
            if (go.name == name && go.activeInHierarchy && c != null && test(c)) return c;
        }
        return null;
    }

    static void Show(GameObject go, string indent)
    {
        if (!go.activeInHierarchy) return;
        string line = indent + go.name;
        Text text = go.GetComponent<Text>();
        Image image = go.GetComponent<Image>();
        Button button = go.GetComponent<Button>();
        if (text != null) line += " \"" + text.text + "\"";
        if (image != null && image.fillAmount < 1f) line += " fill " + image.fillAmount.ToString("0.00", CultureInfo.InvariantCulture);
        if (button != null && !button.interactable) line += " (locked)";
        Console.WriteLine(line);
        for (int i = 0; i < go.transform.childCount; i++) Show(go.transform.GetChild(i).gameObject, indent + "  ");
    }
}
