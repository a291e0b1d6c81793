// The host: plays the engine's part. It builds the scenes (Scenes), starts in "Menu", and reads
// commands, one a line, from standard input; README lists them.
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        Scenes.Register();
        Engine.Load("Menu");
        string line;
        // Reading stops at the end of input or at a line that is only quit, spaces around it
        // allowed.
        while ((line = System.Console.ReadLine()) != null && line.Trim() != "quit")
        {
            Run(line);
        }
    }

    public static void Run(string line)
    {
        // A double-quoted span is one word and loses its quotes, so press "Fondo Negro"
        // TransitionIn gives three words. Any other run of non-space characters is also a word,
        // and a blank line gives none.
        string[] words = Regex.Matches(line, "\"[^\"]*\"|\\S+").Select(m => m.Value.Trim('"')).ToArray();
        // A command with too few words fails on the array index and is reported as a missing
        // argument. An ArgumentException from Find or the joystick lookup, or a FormatException
        // from a number, prints its message. Other exceptions are not caught here.
        try
        {
            switch (words.FirstOrDefault())
            {
                case null:
                    break;
                case "frames":
                    // Each Step is one frame of 1/60 s, so frames 60 from a fresh start prints
                    // time 1.00 s. A count of zero or less steps nothing and only prints the time.
                    for (int i = int.Parse(words[1]); i > 0; i--)
                    {
                        Engine.Step();
                    }
                    Print("time " + Format(Time.time) + " s");
                    break;
                case "press":
                    Press(Find(words[1]), words[2]);
                    break;
                case "type":
                    // The words after the object name are joined with single spaces, so a run of
                    // spaces in an unquoted text collapses to one space.
                    Find(words[1]).GetComponent<InputField>().text = string.Join(" ", words.Skip(2));
                    break;
                case "drag":
                    // Takes the first running joystick, so in Menu, which has none, the command
                    // reports an error.
                    var joystick = (EasyJoystick)UnityEngine.Object.FindObjectsOfType(typeof(EasyJoystick)).FirstOrDefault() ?? throw new System.ArgumentException("no joystick in this scene");
                    var direction = new Vector2(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture));
                    // A longer direction is cut to length 1 and keeps its angle: drag 3 4 sets
                    // (0.6, 0.8).
                    joystick.direction = direction.magnitude > 1f ? direction.normalized : direction;
                    break;
                case "contact":
                    // Only the first Collider2D of each object takes part.
                    if (!Physics2D.Contact(Find(words[1]).GetComponent<Collider2D>(), Find(words[2]).GetComponent<Collider2D>()))
                    {
                        Print("no contact: a collider is off or the pair ignores each other");
                    }
                    break;
                case "show":
                    Show(Find(words[1]));
                    break;
                case "pref":
                    // Reads the stored table directly, so an int and a string print the same way.
                    Print(words[1] + " = " + (PlayerPrefs.values.TryGetValue(words[1], out object value) ? value : "(unset)"));
                    break;
                default:
                    Print("unknown command: " + words[0]);
                    break;
            }
        }
        catch (System.IndexOutOfRangeException)
        {
            Print("missing argument: " + line);
        }
        catch (System.Exception e) when (e is System.ArgumentException || e is System.FormatException)
        {
            Print(e.Message);
        }
    }

    // An object by name, or by a parent/child path, active or not.
    public static GameObject Find(string path)
    {
        // The first name is looked up among all objects in the scene, active or not, with roots
        // and their trees in order. Each later name is looked up only among the direct children of
        // the previous match. With duplicate names the first match wins. A prefab is kept out of
        // the roots, so Find can't reach it.
        string[] names = path.Split('/');
        GameObject found = Engine.All().FirstOrDefault(g => g.name == names[0]);
        foreach (string name in names.Skip(1))
        {
            // Once a step finds nothing, found stays null through the remaining names and the path
            // fails below.
            found = found?.transform.children.Select(t => t.gameObject).FirstOrDefault(g => g.name == name);
        }
        return found ?? throw new System.ArgumentException("no object: " + path);
    }

    // As a Button's onClick does: a public method without parameters of one of the object's components.
    static void Press(GameObject target, string methodName)
    {
        // Components are tried in their order, Transform first. GetMethod with no parameter types
        // matches public methods, static ones included, and only the first component that has one
        // is called. The object need not be active, nor the component enabled.
        foreach (Component c in target.components)
        {
            MethodInfo method = c.GetType().GetMethod(methodName, System.Type.EmptyTypes);
            if (method != null)
            {
                try
                {
                    method.Invoke(c, null);
                }
                catch (TargetInvocationException e)
                {
                    // The error is printed the way the engine prints a failing message, and the
                    // host goes on to the next command.
                    Engine.Report(e.InnerException, c.GetType().Name + "." + methodName);
                }
                return;
            }
        }
        Print("no method " + methodName + " on " + target.name);
    }

    static void Show(GameObject target)
    {
        Print(target.name + " active=" + target.activeInHierarchy + " position=" + target.transform.position + " rotation=" + target.transform.eulerAngles);
        // Component 0 is always the Transform, whose values the header line already shows.
        foreach (Component c in target.components.Skip(1))
        {
            var values = new System.Collections.Generic.List<string>();
            // Walks from the component's own type up to Component, which is left out. Each base
            // type's public fields and properties go in front, so Behaviour's enabled comes before
            // the script's own fields.
            for (System.Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
            {
                const BindingFlags flags = BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly;
                values.InsertRange(0, t.GetFields(flags).Select(f => f.Name + "=" + Format(f.GetValue(c)))
                    .Concat(t.GetProperties(flags).Select(p => p.Name + "=" + Format(p.GetValue(c)))));
            }
            Print("  " + c.GetType().Name + ": " + string.Join(" ", values));
        }
    }

    static string Format(object value)
    {
        // Under the engine's operator a destroyed object equals null, so it prints null instead of
        // its name. Floats get two decimals, so 0.6 prints 0.60. Arrays and lists print only their
        // count, for example [5] for five Texts.
        switch (value)
        {
            case UnityEngine.Object o:
                return o == null ? "null" : o.name;
            case float f:
                return f.ToString("0.00", CultureInfo.InvariantCulture);
            case string s:
                return "\"" + s + "\"";
            case ICollection items:
                return "[" + items.Count + "]";
            default:
                return value == null ? "null" : value.ToString();
        }
    }

    static void Print(string text)
    {
        System.Console.WriteLine(text);
    }
}
