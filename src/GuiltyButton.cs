/*
 * A button that replaces the running scene with the main scene, loaded on first press.
 */
using System;
using Godot;

public class GuiltyButton : Button
{
    private static readonly Lazy<PackedScene> mainScene = new Lazy<PackedScene>(() => GD.Load<PackedScene>("res://Main.tscn"));

    public override void _Ready()
    {
    }

    public void GuiltyButtonPressed()
    {
        GetTree().ChangeSceneTo(mainScene.Value);
    }
}
