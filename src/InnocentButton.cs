/*
 * A button that replaces the running scene with the main scene, which is loaded on first press.
 */
using System;
using Godot;

public class InnocentButton : Button
{
    private static readonly Lazy<PackedScene> mainScene = new Lazy<PackedScene>(() => GD.Load<PackedScene>("res://Main.tscn"));

    public override void _Ready()
    {
    }

    public void InnocentButtonPressed()
    {
        GetTree().ChangeSceneTo(mainScene.Value);
    }
}
