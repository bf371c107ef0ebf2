// The player: does the engine's part for the game's scripts. It loads the scene, runs frames of 1/60 s and
// takes one command a line from standard input (the README lists them) until "quit" or the end of input.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Player
{
    /// <summary>
    /// Fixed step for every frame the player runs, so time only moves in whole sixtieths of a
    /// second; for example, "wait 1" comes to 60 frames.
    /// </summary>
    public const float frame = 1f / 60f;

    /// <summary>
    /// Runs commands until "quit" or end of input, when ReadLine returns null; the exit code is 1
    /// if Engine.exceptionCount is above zero, else 0.
    /// </summary>
    public static int Main()
    {
        // The scene is built and given its first frame before any command, so lookups such as
        // click, hit or show find its objects.
        Load();
        string line;
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            Run(line);
        }
        // Sent on both ways out of the loop, "quit" and end of input alike.
        Engine.Broadcast("OnApplicationQuit");
        return Engine.exceptionCount > 0 ? 1 : 0;
    }

    /// <summary>A fresh scene, and its first frame.</summary>
    public static void Load()
    {
        // Engine.Unload comes before Scene.Load on every call, and one frame then runs on the new
        // scene.
        Engine.Unload();
        Scene.Load();
        Engine.RunFrame(frame);
    }

    public static void Run(string command)
    {
        // Splits at the first space into at most two parts: "click ShopButton" gives "click" and
        // "ShopButton", a bare "show" leaves the argument "", and extra spaces before the argument
        // are trimmed away.
        string[] words = command.Trim().Split(' ', 2);
        string argument = words.Length > 1 ? words[1].Trim() : "";
        switch (words[0])
        {
            case "wait":
                // InvariantCulture makes "0.5" parse with a dot in any locale; a missing or
                // malformed number throws out of Run.
                Wait(float.Parse(argument, System.Globalization.CultureInfo.InvariantCulture));
                return;
            case "down":
                // Any earlier touches are replaced by one at the screen centre; it is Began for
                // exactly one frame, then stays Stationary for the frames that follow, such as
                // those of a later "wait".
                Input.touches = new[] { new Touch { phase = TouchPhase.Began, position = new Vector2(Screen.width / 2f, Screen.height / 2f) } };
                Engine.RunFrame(frame);
                Input.touches[0].phase = TouchPhase.Stationary;
                return;
            case "up":
                // With no touch held, the frame still runs; the touch list is emptied only after
                // the frame, so Ended is seen for that one frame.
                if (Input.touches.Length > 0) Input.touches[0].phase = TouchPhase.Ended;
                Engine.RunFrame(frame);
                Input.touches = new Touch[0];
                return;
            case "click":
                // The first Button whose name equals the argument exactly; an unmatched name
                // prints a message and runs no frame.
                Button button = UnityEngine.Object.FindObjectsOfType<Button>().FirstOrDefault(b => b.name == argument);
                if (button == null)
                {
                    Console.WriteLine("no active button " + argument);
                    return;
                }
                button.onClick.Invoke();
                break;
            case "hit":
            case "unhit":
            case "enter":
            case "exit":
                // The argument is a tag, not a name, and BallController.instance must be set;
                // otherwise a message is printed and no frame runs.
                GameObject other = GameObject.FindWithTag(argument);
                if (other == null || BallController.instance == null)
                {
                    Console.WriteLine("no ball or no active " + argument);
                    return;
                }
                GameObject ball = BallController.instance.gameObject;
                if (words[0] == "hit" || words[0] == "unhit")
                {
                    // Collisions go only to the ball, with a Collision2D built from the tagged
                    // object.
                    ball.SendMessage(words[0] == "hit" ? "OnCollisionEnter2D" : "OnCollisionExit2D", new Collision2D(other));
                }
                else
                {
                    // Triggers go to both sides, each given the other's Collider2D.
                    string message = words[0] == "enter" ? "OnTriggerEnter2D" : "OnTriggerExit2D";
                    ball.SendMessage(message, other.GetComponent<Collider2D>());
                    other.SendMessage(message, ball.GetComponent<Collider2D>());
                }
                break;
            case "alert":
                // Works only for a label on the alert last shown by EtceteraAndroid.showAlert, and
                // that alert closes once a button is pressed.
                if (!EtceteraAndroidManager.alertButtonClicked(argument))
                {
                    Console.WriteLine("no alert button " + argument);
                    return;
                }
                break;
            case "show":
                // Only reads state: it prints every Text and Button found and runs no frame.
                foreach (Text text in UnityEngine.Object.FindObjectsOfType<Text>()) Console.WriteLine("text " + text.name + ": " + text.text);
                foreach (Button shown in UnityEngine.Object.FindObjectsOfType<Button>()) Console.WriteLine("button " + shown.name);
                return;
            default:
                Console.WriteLine("unknown command " + words[0]);
                return;
        }
        // Reached only by a click, collision, trigger or alert command that succeeded, so the game
        // gets one frame to react.
        Engine.RunFrame(frame);
    }

    public static void Wait(float seconds)
    {
        // Seconds are rounded to whole frames: 0.5 s gives 30 frames, 0.01 s gives 0.6 and so 1
        // frame, and 0.005 s gives 0.3 and so no frame at all.
        for (int i = 0; i < (int)Math.Round(seconds / frame); i++) Engine.RunFrame(frame);
    }
}
