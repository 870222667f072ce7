/*
 * A button that, when pressed, calls the supplied callback with a fixed target character; it
 * connects its own pressed signal in the constructor.
 */
using System;
using Godot;

class PlayerCharacterAction : Button
{
    readonly Character target;
    readonly Action<Character> pressed;

    public PlayerCharacterAction(string name, Character target, Action<Character> pressed)
    {
        Text = name;
        this.target = target;
        this.pressed = pressed;
        Connect("pressed", this, nameof(PlayerCharacterActionPressed));
    }

    public void PlayerCharacterActionPressed()
    {
        this.pressed(this.target);
    }
}
