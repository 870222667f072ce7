using System;
using Godot;

public class ContinueButton : Button
{
    private static readonly Lazy<PackedScene> gameScene = new Lazy<PackedScene>(() => GD.Load<PackedScene>("res://GameWindow.tscn"));

    // Called when the node enters the scene tree for the first time.
    public override void _Ready()
    {
    }

    public void ContinueButtonPressed()
    {
        // The room is chosen before the game is added to the tree, so its _Ready has not yet run
        // when MoveToRoom is called.
        var newGame = gameScene.Value.Instance<GameWindow>();
        newGame.MoveToRoom("Study");
        GetTree().Root.AddChild(newGame);
        // Frees the result screen at the end of the frame; CurrentScene is then pointed at the new
        // game.
        GetTree().CurrentScene.QueueFree();
        GetTree().CurrentScene = newGame;
    }
}
