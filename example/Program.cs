// The start: does the Unity player's part for the game's scripts and no more. It registers the
// scene builders, opens the Dashboard, runs frames about 60 a second and takes one command a line
// from standard input: click <Method>, type <InputField> <text>, key <KeyCode>, wait <seconds>,
// show, quit (also at end of input).
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

static class Program
{
    static void Main()
    {
        // Lines are read on their own thread into this queue, so a ReadLine that blocks never
        // stalls the frame loop; CompleteAdding at end of input is what later lets the loop see
        // IsCompleted and quit.
        BlockingCollection<string> commands = new BlockingCollection<string>();
        // A background thread, so one still blocked in ReadLine does not keep the process alive
        // after the loop ends.
        new Thread(() =>
        {
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                commands.Add(line);
            }
            commands.CompleteAdding();
        }) { IsBackground = true }.Start();

        // Scenes are registered before Start, which loads Dashboard through Player.Scenes and
        // throws on a missing key.
        Scenes.Register();
        Player.Start("Dashboard");
        Stopwatch clock = Stopwatch.StartNew();
        double waitUntil = 0;
        // A command is taken every other frame at most, so that a scene it loads has started
        // before the next one.
        int frame = 0;
        while (Player.Running)
        {
            Player.Frame();
            // For example, "wait 2" run at 5.0 seconds sets waitUntil to 7.0, so later commands
            // stay queued until the first even frame after 7.0 seconds.
            if (++frame % 2 == 0 && clock.Elapsed.TotalSeconds >= waitUntil)
            {
                if (commands.TryTake(out string command))
                {
                    Console.WriteLine("> " + command);
                    // At most three words, so the text of a type command keeps its spaces: "type
                    // name hello world" gives the text "hello world"; an empty line gives no
                    // words, and Run prints the help.
                    string[] words = command.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
                    try
                    {
                        waitUntil = Run(words, clock.Elapsed.TotalSeconds);
                    }
                    catch (Exception e)
                    {
                        // A method invoked by reflection throws wrapped in a
                        // TargetInvocationException, so its inner message is shown; a missing
                        // word, no matching script or an unparsable number show their own message,
                        // and waitUntil is left as it was.
                        Console.WriteLine(e.InnerException?.Message ?? e.Message);
                    }
                }
                else if (commands.IsCompleted)
                {
                    // Quits only once input has ended and every queued command has been taken.
                    Application.Quit();
                }
            }
            // Sleeps until frame n's due time, n * 1000 / 60 milliseconds from the start, so
            // lateness is caught up instead of piling up: frame 3 is due at 50 ms, so at 42 ms the
            // loop sleeps 8, and past 50 it sleeps 0.
            Thread.Sleep((int)Math.Max(0, frame * 1000L / 60 - clock.ElapsedMilliseconds));
        }
    }

    // Runs one command; returns the time until which the next one waits.
    static double Run(string[] words, double now)
    {
        switch (words.FirstOrDefault())
        {
            case "click":
                // The first script, in the order Scripts gives, with a public parameterless method
                // of exactly that name; if none has one, First throws.
                MonoBehaviour script = Scripts().First(s => s.GetType().GetMethod(words[1], Type.EmptyTypes) != null);
                script.GetType().GetMethod(words[1], Type.EmptyTypes).Invoke(script, null);
                break;
            case "type":
                // The field must be public and typed InputField; a type command with no text
                // empties it.
                MonoBehaviour owner = Scripts().First(s => s.GetType().GetField(words[1])?.FieldType == typeof(InputField));
                ((InputField)owner.GetType().GetField(words[1]).GetValue(owner)).text = words.Length > 2 ? words[2] : "";
                break;
            case "key":
                // Frame resets Key to None after the scripts' Update, so the key set here counts
                // as down during the next frame only.
                Player.Key = Enum.Parse<KeyCode>(words[1]);
                break;
            case "wait":
                // Every other command returns now, which has already passed, so only wait delays
                // the next command.
                return now + double.Parse(words[1]);
            case "show":
                Show();
                break;
            case "quit":
                Application.Quit();
                break;
            default:
                Console.WriteLine("Commands: click <Method>, type <InputField> <text>, key <KeyCode>, wait <seconds>, show, quit");
                break;
        }
        return now;
    }

    // The game's scripts on active objects of the loaded scenes, one of each.
    static MonoBehaviour[] Scripts()
    {
        // One entry per MonoBehaviour subclass declared in Client's assembly, found through
        // FindObjectOfType, so a script that is on no active object is left out.
        return typeof(Client).Assembly.GetTypes().Where(t => t.IsSubclassOf(typeof(MonoBehaviour)))
            .Select(t => UnityEngine.Object.FindObjectOfType(t) as MonoBehaviour).Where(s => s != null).ToArray();
    }

    static void Show()
    {
        Console.WriteLine("scene " + SceneManager.GetActiveScene().name);
        foreach (MonoBehaviour script in Scripts())
        {
            // DeclaredOnly leaves out fields inherited from base classes; static fields are listed
            // along with the instance ones.
            foreach (FieldInfo field in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly))
            {
                Console.WriteLine(script.GetType().Name + "." + field.Name + " = " + Format(field.GetValue(script)));
            }
        }
        // The public static state of the model types, read with a null target since only static
        // members are asked for.
        foreach (Type type in typeof(Client).Assembly.GetTypes().Where(t => t.Namespace == "Assets.Models"))
        {
            foreach (PropertyInfo property in type.GetProperties(BindingFlags.Public | BindingFlags.Static))
            {
                Console.WriteLine(type.Name + "." + property.Name + " = " + Format(property.GetValue(null)));
            }
            foreach (FieldInfo field in type.GetFields(BindingFlags.Public | BindingFlags.Static))
            {
                Console.WriteLine(type.Name + "." + field.Name + " = " + Format(field.GetValue(null)));
            }
        }
        // The raw JSON of the prefs file, or {} when nothing has been saved yet.
        Console.WriteLine("PlayerPrefs = " + (File.Exists(PlayerPrefs.FilePath) ? File.ReadAllText(PlayerPrefs.FilePath) : "{}"));
    }

    static string Format(object value)
    {
        // Order matters: Text and InputField come before Component, which both are, and string
        // before IEnumerable, which it is; a list recurses, so a list of two Texts prints as ["a",
        // "b"].
        switch (value)
        {
            case null:
                return "null";
            case GameObject gameObject:
                return gameObject.activeSelf ? "active" : "inactive";
            case Text text:
                return "\"" + text.text + "\"";
            case InputField inputField:
                return "\"" + inputField.text + "\"";
            case Component component:
                return component.gameObject.name;
            case string text:
                return "\"" + text + "\"";
            case IEnumerable items:
                return "[" + string.Join(", ", items.Cast<object>().Select(Format)) + "]";
            case Assets.Models.Player_List player:
                return player.Player_Name + " (" + player.Player_Id + ")";
            default:
                return value.ToString();
        }
    }
}
