/*
 * Reads one typed line as a command and acts on the running scene. The line is split on spaces and
 * switched on its first word: "wait" runs frames, "swipe" and "click" set touch or mouse input
 * around frames, "send" calls a method on a named active object's scripts, and "show" prints
 * objects with their components, then the player prefs, sound volume and time scale. A command
 * with the wrong word count or a number that does not parse falls to the default branch and prints
 * "unknown command".
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The phone's part: each typed line becomes frames, a finger, a mouse click, a call of the engine
/// on an object's scripts (a button, an animation event, a contact) or a look at the scene.
/// </summary>
public static class Commands
{
    public static void Run(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // A blank or all-space line leaves no words, so FirstOrDefault gives null and the line is
        // ignored.
        switch (words.FirstOrDefault())
        {
            case null:
                break;
            // The when guards test the word count before indexing, so a short command such as
            // "wait" alone falls to the default branch and never reads past the array.
            case "wait" when words.Length == 2 && Number(words[1], out float seconds):
                // Seconds become whole frames at time scale 1: "wait 1" gives 1 / 0.02 = 50 frames
                // and "wait 0.5" gives 25; zero or a negative number runs none.
                for (int frame = (int)Math.Round(seconds / Engine.FrameTime); frame > 0; frame--)
                {
                    Engine.RunFrame();
                }
                break;
            case "swipe" when words.Length == 3 && Number(words[1], out float dx) && Number(words[2], out float dy):
                // A swipe takes two frames, one with the moved touch and its delta and one with
                // the ended touch, and then clears the touches so later frames see no finger.
                Engine.SetTouches(new Touch { phase = TouchPhase.Moved, deltaPosition = new Vector2(dx, dy) });
                Engine.RunFrame();
                Engine.SetTouches(new Touch { phase = TouchPhase.Ended });
                Engine.RunFrame();
                Engine.SetTouches();
                break;
            case "click" when words.Length == 3 && Number(words[1], out float x) && Number(words[2], out float y):
                // The button is down for exactly one frame; the release is only set and is seen by
                // whatever frame runs next.
                Engine.SetMouse(new Vector3(x, y, 0), true);
                Engine.RunFrame();
                Engine.SetMouse(new Vector3(x, y, 0), false);
                break;
            // The fourth word is optional; ElementAtOrDefault gives null when it is missing, which
            // Send reads as "no other object".
            case "send" when words.Length == 3 || words.Length == 4:
                Send(words[1], words[2], words.ElementAtOrDefault(3));
                break;
            case "show":
                // The name is the rest of the trimmed line after the four letters of "show", so a
                // name with spaces works: "show Main Camera" gives "Main Camera". Without one,
                // null means every active object.
                Show(words.Length > 1 ? line.Trim().Substring(4).Trim() : null);
                break;
            default:
                Console.WriteLine("unknown command: " + line.Trim());
                break;
        }
    }

    private static bool Number(string word, out float value)
    {
        // The invariant culture makes "0.5" parse the same on any machine locale.
        return float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
    }

    private static GameObject Active(string name)
    {
        // Find sees only active objects, so an inactive object is reported as missing here too.
        GameObject found = GameObject.Find(name);
        if (found == null)
        {
            Console.WriteLine("no active object named " + name);
        }
        return found;
    }

    /// <summary>Calls the method on the object's scripts; with another object, as a contact with
    /// that object's Collider2D.</summary>
    private static void Send(string name, string method, string otherName)
    {
        GameObject target = Active(name);
        // The other object is looked up only when the target was found, so a missing target prints
        // one message, not two.
        GameObject other = target == null || otherName == null ? null : Active(otherName);
        // Nothing is sent when a named object is missing; without a fourth word the method gets a
        // null argument, and an other object without a Collider2D also passes null.
        if (target != null && (otherName == null || other != null))
        {
            target.SendMessage(method, other?.GetComponent<Collider2D>());
        }
    }

    private static void Show(string name)
    {
        GameObject[] shown = name == null ? UnityEngine.Object.FindObjectsOfType<GameObject>() : new[] { Active(name) };
        // A named object that is not active leaves a null in the array, and then nothing at all is
        // printed, not even the prefs line.
        if (shown.Contains(null))
        {
            return;
        }
        foreach (GameObject gameObject in shown)
        {
            // The turn is printed only when it is not zero and the tag only when it is not
            // "Untagged", which keeps the usual line short.
            Vector3 turn = gameObject.transform.rotation.eulerAngles;
            Console.WriteLine(gameObject.name + " " + gameObject.transform.position
                + (turn.Equals(Vector3.zero) ? "" : " turned " + turn)
                + (gameObject.tag == "Untagged" ? "" : " [" + gameObject.tag + "]"));
            // The Transform is left out because the position was already printed on the object's
            // line.
            foreach (Component component in gameObject.GetComponents<Component>().Where(c => !(c is Transform)))
            {
                Console.WriteLine("  " + Describe(component));
            }
        }
        Console.WriteLine("prefs: " + string.Join(", ", PlayerPrefs.All.Select(pair => pair.Key + "=" + pair.Value)));
        Console.WriteLine(FormattableString.Invariant($"sound volume: {AudioListener.volume:0.##}, time scale: {Time.timeScale:0.##}"));
    }

    private static string Describe(Component component)
    {
        string off = component is Behaviour behaviour && !behaviour.enabled ? " (disabled)" : "";
        // The switch takes the first arm that matches, so a subclass such as SkinnedMeshRenderer
        // is shown by the Renderer arm; any other component type shows only its name and the
        // disabled mark.
        return component.GetType().Name + off + component switch
        {
            Text text => " \"" + text.text + "\"",
            Image image => " " + image.sprite?.name,
            Animator animator => " " + string.Join(" ", animator.Triggers.Select(trigger => "!" + trigger)
                .Concat(animator.Parameters.Select(pair => pair.Key + "=" + Convert.ToString(pair.Value, CultureInfo.InvariantCulture)))),
            AudioSource audio => FormattableString.Invariant($" volume {audio.volume:0.##}") + (audio.isPlaying ? " playing" : ""),
            ParticleSystem particles => particles.isEmitting ? " emitting" : " stopped",
            Renderer renderer => " material " + renderer.material?.name,
            _ => ""
        };
    }
}
