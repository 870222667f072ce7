// Stands in for the Godot engine: opens the main scene in a SceneTree, runs its frames and presses
// its buttons on typed commands, and prints what the screen shows.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Godot;

public class Play
{
    private const float frame = 1f / 60;
    private static readonly string[] moveActions = new[] { "move_up", "move_down", "move_left", "move_right" };

    public SceneTree Tree { get; } = new SceneTree();

    static Play()
    {
        Scenes.Register();
    }

    public Play()
    {
        Tree.ChangeScene("res://Main.tscn");
    }

    // Called at the start: shows the main scene, then runs a command a line until the input ends.
    public static void Main()
    {
        var play = new Play();
        Console.WriteLine(play.Frame());
        for (var line = Console.ReadLine(); line != null; line = Console.ReadLine())
        {
            Console.WriteLine(play.Run(line));
        }
    }

    /// <summary>
    /// Runs one command and then one frame, and returns what the screen shows; a command it does
    /// not know, or a button that is not shown, gets a one-line message instead.
    /// </summary>
    public string Run(string command)
    {
        var words = command.Split(' ');
        if (words[0] == "press" && words.Length > 1)
        {
            var text = command.Substring("press ".Length);
            var button = Shown(Tree.CurrentScene).OfType<Button>().FirstOrDefault(b => b.Text == text);
            if (button == null)
            {
                return "No button [" + text + "] is shown.";
            }
            button.EmitSignal("pressed");
        }
        else if (words[0] == "hold" && words.Length == 3 && moveActions.Contains(words[1]) && int.TryParse(words[2], out var frames))
        {
            Input.ActionPress(words[1]);
            RunFrames(frames);
            Input.ActionRelease(words[1]);
        }
        else if (words[0] == "wait" && words.Length == 2 && double.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out var seconds))
        {
            RunFrames((int)Math.Round(seconds / frame));
        }
        else
        {
            return "Unknown command '" + command + "': use press TEXT, hold ACTION FRAMES or wait SECONDS.";
        }
        return Frame();
    }

    private void RunFrames(int frames)
    {
        for (int i = 0; i < frames; ++i)
        {
            Tree.Idle(frame);
        }
    }

    private string Frame()
    {
        Tree.Idle(frame);
        return string.Join("\n", Shown(Tree.CurrentScene).Select(Describe).Where(line => line != null));
    }

    private static string Describe(Node node)
    {
        switch (node)
        {
            case Label label:
                return label.Text;
            case Button button:
                return "[" + button.Text + "]";
            case Character character:
                return character.Name + ", " + character.MaskColor + " mask, at " + character.Position;
            default:
                return null;
        }
    }

    /// <summary>
    /// The node and all below it, leaving out what is under a hidden CanvasItem or CanvasLayer.
    /// </summary>
    private static IEnumerable<Node> Shown(Node node)
    {
        if ((node is CanvasItem item && !item.Visible) || (node is CanvasLayer layer && !layer.Visible))
        {
            yield break;
        }
        yield return node;
        foreach (var child in node.GetChildren())
        {
            foreach (var shown in Shown(child))
            {
                yield return shown;
            }
        }
    }
}
