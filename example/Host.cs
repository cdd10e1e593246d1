/*
 * Drives the game from text commands read one line at a time. Main builds a Host for a starting
 * scene and passes it each line until input ends or the game calls Application.Quit. Most commands
 * only change state that the engine stub reads later: the fingers map, Input's tilt and button
 * sets, and object transforms. Touches reach the game only when run steps frames, because Frame
 * copies the fingers into Input.touches before each Engine.Step and ages them afterwards. A
 * contact keeps the normal and speed given by the contact command until end removes it, and stay
 * and end reuse them.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// Does the Unity player's part: loads scenes built by <see cref="Scenes"/>, runs frames, turns
/// typed commands into touches, tilt, buttons, contacts and moves, and prints what the game shows.
/// </summary>
public class Host
{
    /// <summary>
    /// Touches by finger id as the commands left them. Frame turns them into Input.touches and
    /// rewrites them after each frame.
    /// </summary>
    private readonly Dictionary<int, Touch> fingers = new Dictionary<int, Touch>();
    /// <summary>
    /// Normal and speed of each open contact, keyed by the two object names in the order the
    /// contact command gave them. Stay and end find a contact only when given the same order.
    /// </summary>
    private readonly Dictionary<(string, string), (Vector3 normal, float speed)> contacts = new Dictionary<(string, string), (Vector3, float)>();

    public static void Main(string[] args)
    {
        // The first argument names the starting scene and defaults to "intro". Only a second
        // argument of exactly "comp" turns on the keyboard scheme. A name missing from
        // Scenes.Names gives index -1, which Engine.Load only logs, so no scene is loaded.
        var host = new Host(args.Length > 0 ? args[0] : Scenes.Names[0], args.Length > 1 && args[1] == "comp");
        string line;
        while (!Application.quit && (line = Console.ReadLine()) != null)
            host.Run(line);
    }

    /// <summary>Starts in the named scene; with comp, every level's ball takes the keyboard scheme.</summary>
    public Host(string scene, bool comp = false)
    {
        // Scenes reads comp while it builds each level, so comp must be set before the first Load.
        // The lines after it reset the stub's static input and time, so a later Host starts with
        // no touches, no tilt and no buttons.
        Scenes.comp = comp;
        Application.levelNames = Scenes.Names;
        Application.build = Scenes.Build;
        Application.quit = false;
        Time.timeScale = 1;
        Input.touches = new Touch[0];
        Input.acceleration = Vector3.zero;
        Input.held.Clear();
        Input.pressed.Clear();
        Engine.Load(Array.IndexOf(Scenes.Names, scene));
    }

    /// <summary>Runs one command line; see the README for the commands.</summary>
    public void Run(string line)
    {
        var w = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0 || w[0].StartsWith("#"))
            return;
        // A missing number reads as 0, so a bare "run" runs no frames. The decimal point is always
        // a dot, whatever the machine's culture, as in "tilt 0.5 0 0".
        float F(int i) => w.Length > i ? float.Parse(w[i], CultureInfo.InvariantCulture) : 0;
        Vector3 V(int i) => new Vector3(F(i), F(i + 1), F(i + 2));
        switch (w[0])
        {
            case "run":
                // Each frame advances time by 0.02 seconds times Time.timeScale, so "run 50" is
                // one second at scale 1.
                for (var n = (int)F(1); n > 0 && !Application.quit; n--)
                    Frame();
                break;
            case "down":
                fingers[(int)F(1)] = new Touch { fingerId = (int)F(1), position = new Vector2(F(2), F(3)), phase = TouchPhase.Began };
                break;
            case "move":
                // The finger must already be down. The delta is added to the position: a finger at
                // (100, 50) moved by 10 -5 ends at (110, 45).
                var moved = fingers[(int)F(1)];
                moved.deltaPosition = new Vector2(F(2), F(3));
                moved.position = new Vector2(moved.position.x + F(2), moved.position.y + F(3));
                // A touch that began since the last frame stays Began, so the game still sees it
                // start.
                moved.phase = moved.phase == TouchPhase.Began ? TouchPhase.Began : TouchPhase.Moved;
                fingers[(int)F(1)] = moved;
                break;
            case "up":
                // The finger stays listed as Ended until the next frame has delivered it, and
                // Frame then removes it.
                var lifted = fingers[(int)F(1)];
                lifted.phase = TouchPhase.Ended;
                fingers[(int)F(1)] = lifted;
                break;
            case "tilt":
                Input.acceleration = V(1);
                break;
            case "hold":
                // The button is also marked pressed, and Frame clears that after the next step.
                // GetButtonDown therefore sees it for one frame, while GetButton sees it until
                // let.
                Input.held.Add(w[1]);
                Input.pressed.Add(w[1]);
                break;
            case "let":
                Input.held.Remove(w[1]);
                break;
            case "contact":
                // The words after the two names are the normal's x, y, z and then the speed, as in
                // "contact Player ground 0 1 0 5".
                contacts[(w[1], w[2])] = (V(3), F(6));
                Contact("Enter", w[1], w[2]);
                break;
            case "stay":
                Contact("Stay", w[1], w[2]);
                break;
            case "end":
                Contact("Exit", w[1], w[2]);
                // The contact is removed only after Exit is sent, because Contact looks the pair
                // up and sends nothing without it.
                contacts.Remove((w[1], w[2]));
                break;
            case "place":
                var placed = Named(w[1]);
                if (placed == null)
                    break;
                placed.transform.position = V(2);
                if (w.Length > 5)
                    placed.transform.eulerAngles = new Vector3(0, 0, F(5));
                break;
            case "visible":
                Named(w[1])?.SendMessage("OnBecameVisible", null, SendMessageOptions.DontRequireReceiver);
                break;
            case "invisible":
                Named(w[1])?.SendMessage("OnBecameInvisible", null, SendMessageOptions.DontRequireReceiver);
                break;
            case "show":
                Show();
                break;
            default:
                Console.WriteLine("unknown command: " + line);
                break;
        }
    }

    // One frame with the fingers as they stand; afterwards a new touch stands still and an ended
    // one is gone.
    private void Frame()
    {
        Input.touches = fingers.Values.ToArray();
        Engine.Step();
        Input.pressed.Clear();
        foreach (var touch in Input.touches)
        {
            // Touches that survive become Stationary at their last position with deltaPosition
            // zero, so a move counts for one frame only.
            if (touch.phase == TouchPhase.Ended)
                fingers.Remove(touch.fingerId);
            else if (fingers.ContainsKey(touch.fingerId))
                fingers[touch.fingerId] = new Touch { fingerId = touch.fingerId, position = fingers[touch.fingerId].position, phase = TouchPhase.Stationary };
        }
        if (Application.quit)
            Console.WriteLine("quit");
    }

    // Delivers OnCollision<kind> to the scripts of both objects, the second seeing the normal
    // reversed, or OnTrigger<kind> where either collider is a trigger.
    private void Contact(string kind, string first, string second)
    {
        GameObject a = Named(first), b = Named(second);
        // Nothing is sent if either object is missing, the pair has no stored contact, or
        // Physics.Ignored reports their colliders.
        if (a == null || b == null || !contacts.TryGetValue((first, second), out var contact) || Physics.Ignored(a.collider, b.collider))
            return;
        if (a.collider.isTrigger || b.collider.isTrigger)
        {
            a.SendMessage("OnTrigger" + kind, b.collider, SendMessageOptions.DontRequireReceiver);
            b.SendMessage("OnTrigger" + kind, a.collider, SendMessageOptions.DontRequireReceiver);
            return;
        }
        a.SendMessage("OnCollision" + kind, Hit(b, contact.normal, contact.speed), SendMessageOptions.DontRequireReceiver);
        b.SendMessage("OnCollision" + kind, Hit(a, contact.normal * -1, contact.speed), SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>
    /// relativeVelocity is the normal scaled by the speed: normal (0, 1, 0) with speed 5 gives (0,
    /// 5, 0).
    /// </summary>
    private static Collision Hit(GameObject other, Vector3 normal, float speed) => new Collision
    {
        gameObject = other,
        rigidbody = other.rigidbody,
        relativeVelocity = normal * speed,
        contacts = new[] { new ContactPoint { normal = normal } },
    };

    private static GameObject Named(string name)
    {
        var go = GameObject.Find(name);
        if (go == null)
            Console.WriteLine("no active object named " + name);
        return go;
    }

    private static void Show()
    {
        Console.WriteLine("scene " + Application.loadedLevelName + " (" + Application.loadedLevel + "), time scale " + Time.timeScale.ToString(CultureInfo.InvariantCulture));
        // Objects that Engine.Prefab took out of the scene are not in Engine.objects, so they are
        // never listed.
        foreach (var go in Engine.objects.Where(g => g.activeInHierarchy))
        {
            var body = go.rigidbody;
            var gui = go.GetComponent<GUITexture>();
            var view = go.GetComponent<Camera>();
            // An object shows its GUITexture's texture name, or else its GUIText's text, or else
            // its materials' texture names joined by commas. A result that is all commas and
            // spaces is left out.
            var art = gui?.texture?.name ?? go.GetComponent<GUIText>()?.text ?? string.Join(", ", go.renderer?.materials.Select(m => m.mainTexture?.name) ?? new string[0]);
            Console.WriteLine("  " + go.name + " [" + go.tag + "] at " + go.transform.position
                + (body ? " velocity " + body.velocity + " spin " + body.angularVelocity : "") + (art.Trim(',', ' ') == "" ? "" : " shows " + art)
                + (gui ? " alpha " + gui.color.a.ToString("0.00", CultureInfo.InvariantCulture) : "")
                + (view ? " size " + view.orthographicSize.ToString(CultureInfo.InvariantCulture) : ""));
        }
        foreach (var drawn in GUI.drawn)
            Console.WriteLine("  GUI " + drawn);
        Console.WriteLine("  saved: " + string.Join(", ", PlayerPrefs.All().Select(p => p.Key + "=" + p.Value)));
    }
}
