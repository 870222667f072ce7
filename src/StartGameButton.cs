/*
 * A button that swaps the running scene for the new-game instructions scene, loaded on first
 * press.
 */
using System;
using System.Linq;
using Godot;

public class StartGameButton : Button
{
    private static readonly Lazy<PackedScene> instructionsScene = new Lazy<PackedScene>(() => GD.Load<PackedScene>("res://NewGameInstructions.tscn"));

    public StartGameButton()
    {
    }

    // Called when the node enters the scene tree for the first time.
    public override void _Ready()
    {
    }

    /// <summary>
    /// Prints either the missing path or the found node's type name, then performs the normal
    /// GetNode. A missing node is therefore still reported as an error after it is logged.
    /// </summary>
    T TryGetNodeDebug<T>(Node from, NodePath path) where T : class
    {
        var got = from.GetNodeOrNull(path);
        if (got == null)
        {
            GD.Print($"Null {path}");

        }
        else
        {
            GD.Print(got.GetType().FullName);
        }

        return from.GetNode<T>(path);
    }

    public void StartGameButtonPressed()
    {
        GetTree().ChangeSceneTo(instructionsScene.Value);
    }
}
