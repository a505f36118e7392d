/*
 * Builds the scenes through Scenes.register, loads MainMenu, then turns each line of standard
 * input into one command until input ends or Engine.quit is set. Commands stand for what a player
 * or the physics would do: messages sent to named objects, text typed into fields, trigger and
 * collision contacts reported to both sides, positions set and frames run. A failing command only
 * prints "error: " and its message, so the next line still runs. After each command, a scene load
 * that a script asked for is carried out.
 */
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's part of the game: starts at the main menu, then reads commands from standard input,
/// passes them on as the player's input and runs the frames.
/// </summary>
public static class Program
{
    public static void Main()
    {
        // The builders must be registered first, because Engine.Load looks the scene name up and
        // throws for one it does not know.
        Scenes.register();
        Engine.Load("MainMenu");
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null)
        {
            try
            {
                Execute(line);
            }
            catch (Exception e)
            {
                Console.WriteLine("error: " + e.Message);
            }
        }
    }

    public static void Execute(string line)
    {
        // Runs of spaces give no empty words, so a blank line yields zero words and is skipped.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return;
        }
        switch (words[0])
        {
            case "click":
                // The second word names the object and the third the message; a fourth word
                // becomes the argument through value, so "click BotChange Next 2" would pass the
                // int 2. Too few words throw and are caught in Main.
                find(words[1]).SendMessage(words[2], words.Length > 3 ? value(words[3]) : null);
                break;
            case "type":
                Text field = find(words[1]).GetComponent<Text>() ?? throw new ArgumentException(words[1] + " has no text");
                // The words after the object name are joined with single spaces: "type NameInput
                // Big  Al" sets "Big Al", and with no words the text becomes empty.
                field.text = string.Join(" ", words, 2, words.Length - 2);
                break;
            case "enter":
            case "stay":
            case "exit":
                // "enter" gives "OnTriggerEnter", "stay" gives "OnTriggerStay" and "exit" gives
                // "OnTriggerExit".
                string message = "OnTrigger" + char.ToUpper(words[0][0]) + words[0].Substring(1);
                GameObject first = contact(words[1]), second = contact(words[2]);
                // Each side gets the other's collider, as in a real overlap.
                first.SendMessage(message, collider(second));
                second.SendMessage(message, collider(first));
                break;
            case "collide":
                // Only the first object gets the message, with the second as the object it hit.
                contact(words[1]).SendMessage("OnCollisionEnter", new Collision { gameObject = contact(words[2]) });
                break;
            case "move":
                find(words[1]).transform.position = new Vector3(number(words[2]), number(words[3]), number(words[4]));
                break;
            case "wait":
                Engine.Run(number(words[1]));
                break;
            case "show":
                foreach (GameObject o in Engine.objects)
                {
                    Text text = o.GetComponent<Text>();
                    if (text != null && o.activeInHierarchy)
                    {
                        // Newlines are written as \n so that each text stays on one output line.
                        Console.WriteLine(o.name + ": " + text.text.Replace("\n", "\\n"));
                    }
                }
                break;
            case "where":
                GameObject target = find(words[1]);
                Rigidbody body = target.GetComponent<Rigidbody>();
                Console.WriteLine(target.name + ": position " + target.transform.position + " velocity " + (body == null ? Vector3.zero : body.velocity));
                break;
            case "load":
                Engine.Load(words[1]);
                break;
            case "quit":
                Application.Quit();
                break;
            default:
                throw new ArgumentException("unknown command " + words[0]);
        }
        // Covers a scene requested while a message ran outside a frame.
        if (Engine.pendingScene != null)
        {
            Engine.Load(Engine.pendingScene);
        }
    }

    /// <summary>
    /// The scene's object of that name, active or not.
    /// </summary>
    public static GameObject find(string name)
    {
        // With duplicate names, the first object in the scene list wins.
        return Engine.objects.Find(o => o.name == name) ?? throw new ArgumentException("no object " + name);
    }

    /// <summary>
    /// An object that can touch another: an inactive one has no collider, so no contact reaches it.
    /// </summary>
    private static GameObject contact(string name)
    {
        GameObject o = find(name);
        return o.activeInHierarchy ? o : throw new ArgumentException(name + " is not active");
    }

    private static Collider collider(GameObject o)
    {
        // An object without a collider gets one added, so the trigger message always carries a
        // component.
        return o.GetComponent<Collider>() ?? o.AddComponent<Collider>();
    }

    private static float number(string word)
    {
        // The invariant culture makes "1.5" parse the same on any machine.
        return float.Parse(word, CultureInfo.InvariantCulture);
    }

    private static object value(string word)
    {
        // Tried in order int, float, bool, then the word itself: "3" gives 3, "3.5" gives 3.5f,
        // "True" gives true and "Red" stays a string.
        if (int.TryParse(word, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i))
        {
            return i;
        }
        if (float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out float f))
        {
            return f;
        }
        if (bool.TryParse(word, out bool b))
        {
            return b;
        }
        return word;
    }
}
