/*
 * Drives the game from a text script without a player: it launches the scene list, then turns each
 * line of standard input into one simulated engine event. Lines can advance frames, press a
 * button, drag an object, fire a trigger contact between two objects, report an object leaving
 * view, or print every object's state. Every command that targets objects resolves names through
 * Named; a failed lookup prints an error and the command then does nothing. PlayerPrefs are saved
 * once input ends.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The start: does the engine's part (scenes, frames, input) and takes one command a line on
/// standard input. See README.md for the commands.
/// </summary>
public static class Program
{
    public static void Main()
    {
        // The scene list has to be registered before any command runs, because every command reads
        // Engine.Objects.
        Scenes.Launch();
        string line;
        // ReadLine returns null at the end of input, and that ends the loop.
        while ((line = Console.ReadLine()) != null)
        {
            // Commands are echoed only when input is piped, so a transcript shows each command
            // above its output; when the user types, the terminal already shows it.
            if (Console.IsInputRedirected)
                Console.WriteLine("> " + line);
            Execute(line);
        }
        // As the engine does on quit.
        PlayerPrefs.Save();
    }

    public static void Execute(string line)
    {
        // Only spaces separate words, and runs of spaces collapse, so "click   Ball" still gives
        // two words. A blank line gives no words and is skipped.
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0)
            return;
        // For example, "frames 3" runs three frames. A count of zero or less runs none, and a
        // count that is not a number falls through to the unknown-command error.
        if (w[0] == "frames" && w.Length == 2 && int.TryParse(w[1], out int frames))
        {
            for (int i = 0; i < frames; i++)
                Engine.RunFrame();
        }
        else if (w[0] == "click" && w.Length == 2)
            Click(Named(w[1]));
        else if (w[0] == "drag" && w.Length == 4 && float.TryParse(w[2], NumberStyles.Float, CultureInfo.InvariantCulture, out float x)
            && float.TryParse(w[3], NumberStyles.Float, CultureInfo.InvariantCulture, out float y))
            Drag(Named(w[1]), x, y);
        else if (w[0] == "hit" && w.Length == 3)
            Hit(Named(w[1]), Named(w[2]));
        else if (w[0] == "offscreen" && w.Length == 2)
            Offscreen(Named(w[1]));
        else if (w[0] == "show" && w.Length == 1)
            Show();
        else
            Console.WriteLine("error: unknown command: " + line);
    }

    /// <summary>The first active object of that name, else an inactive one.</summary>
    static GameObject Named(string name)
    {
        // The sort key is false for active objects and false sorts first. OrderBy is stable, so
        // the first active match in Engine.Objects order wins. With an inactive Star1 listed
        // before an active Star1, the active one is returned.
        GameObject go = Engine.Objects.Where(o => o.name == name).OrderBy(o => !o.activeInHierarchy).FirstOrDefault();
        if (go == null)
            Console.WriteLine("error: no object named " + name);
        return go;
    }

    static void Click(GameObject go)
    {
        // The button is fetched with ?. before the null check, so a failed lookup yields a null
        // button instead of throwing.
        Button button = go?.GetComponent<Button>();
        if (go == null)
            return;
        // Checks run in order: not a button, then inactive (which wins over not interactable), and
        // only then the listeners are invoked.
        if (button == null)
            Console.WriteLine("error: " + go.name + " is not a button");
        else if (!go.activeInHierarchy || !button.interactable)
            Console.WriteLine(go.name + " is " + (go.activeInHierarchy ? "not interactable" : "inactive") + ": nothing happens");
        else
            button.onClick.Invoke();
    }

    /// <summary>
    /// Copies a mouse drag. The press selects the piece, and the pointer is set in screen
    /// coordinates. One frame then runs so the piece's Update can move it to the pointer while it
    /// is still held; the release comes after that frame.
    /// </summary>
    static void Drag(GameObject go, float x, float y)
    {
        if (go == null)
            return;
        go.SendMessage("OnMouseDown");
        Input.mousePosition = new Vector3(x, y, 0);
        Engine.RunFrame();
        go.SendMessage("OnMouseUp");
    }

    static void Hit(GameObject a, GameObject b)
    {
        // Both colliders are fetched before the null check, through ?., so a missing object yields
        // null instead of throwing.
        Collider2D colA = a?.GetComponent<Collider2D>(), colB = b?.GetComponent<Collider2D>();
        if (a == null || b == null)
            return;
        // The ! on a collider uses the engine's bool conversion, which also catches a missing
        // component.
        if (!a.activeInHierarchy || !b.activeInHierarchy || !colA || !colB || !colA.enabled || !colB.enabled)
        {
            Console.WriteLine("no contact: " + a.name + " and " + b.name + " need to be active with their colliders on");
            return;
        }
        // Each side gets the other's collider, as real contacts report on both objects. For "hit
        // Ball Star1", Ball receives Star1's collider and Star1 receives Ball's collider.
        a.SendMessage("OnTriggerEnter2D", colB);
        b.SendMessage("OnTriggerEnter2D", colA);
    }

    static void Offscreen(GameObject go)
    {
        if (go == null)
            return;
        // Only active objects receive the message.
        if (!go.activeInHierarchy)
            Console.WriteLine(go.name + " is inactive: nothing happens");
        else
            go.SendMessage("OnBecameInvisible");
    }

    /// <summary>
    /// Prints one line per object with its name, on or off, and position, then a field only for
    /// each component the object has.
    /// </summary>
    static void Show()
    {
        Console.WriteLine("scene " + SceneManager.GetActiveScene().name);
        foreach (GameObject go in Engine.Objects)
        {
            var s = new StringBuilder(go.name + (go.activeInHierarchy ? " on " : " off ") + go.transform.position);
            SpriteRenderer sr = go.GetComponent<SpriteRenderer>();
            if (sr)
                s.Append(" sprite=" + sr.color + (sr.enabled ? "" : " hidden"));
            Collider2D col = go.GetComponent<Collider2D>();
            if (col)
                s.Append(" collider=" + (col.enabled ? "on" : "off") + (col.isTrigger ? " trigger" : ""));
            Rigidbody2D rb = go.GetComponent<Rigidbody2D>();
            if (rb)
                s.Append(" rb=" + (rb.IsSleeping() ? "sleeping" : "awake") + " " + rb.constraints);
            HingeJoint2D hinge = go.GetComponent<HingeJoint2D>();
            if (hinge)
                s.Append(" motor=" + (hinge.useMotor ? "on" : "off"));
            Text text = go.GetComponent<Text>();
            if (text)
                s.Append(" text=\"" + text.text + "\"");
            Graphic graphic = go.GetComponent<Graphic>();
            // Graphic covers both Text and Image, so a text line shows text= and alpha=. Alpha is
            // printed with two decimals in the invariant culture, so 0.5 prints as alpha=0.50.
            if (graphic)
                s.Append(FormattableString.Invariant($" alpha={graphic.color.a:0.00}"));
            Button button = go.GetComponent<Button>();
            // Prints interactable=true or interactable=false.
            if (button)
                s.Append(" interactable=" + button.interactable.ToString().ToLowerInvariant());
            Console.WriteLine(s);
        }
    }
}
