/*
 * Drives the player-controlled character. Each frame it moves one pixel per held direction, then
 * gathers other characters within 64 pixels in any room attached to the viewport. For each newly
 * nearby character it adds Accuse and Interrogate buttons to the game's action container, keyed by
 * instance id. It frees those buttons once that character is no longer near.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Godot;

public class Player : Character
{
    private readonly GameWindow game;
    /// <summary>
    /// An entry exists exactly while its character is nearby; the list holds the two buttons made
    /// for that character.
    /// </summary>
    private readonly IDictionary<ulong, List<PlayerCharacterAction>> actions = new Dictionary<ulong, List<PlayerCharacterAction>>();

    public Player(GameWindow game) : base("Player", RevealInfo.None, GDRandom.From(Constants.MaskColors), game)
    {
        this.game = game;
    }

    // Called when the node enters the scene tree for the first time.
    public override void _Ready()
    {
    }

    // Called every frame. 'delta' is the elapsed time since the previous frame.
    public override void _Process(float delta)
    {
        var velocity = Vector2.Zero; // The player's movement vector.
        if (Input.IsActionPressed("move_up"))
            velocity.y += -1;
        if (Input.IsActionPressed("move_down"))
            velocity.y += +1;
        if (Input.IsActionPressed("move_left"))
            velocity.x += -1;
        if (Input.IsActionPressed("move_right"))
            velocity.x += +1;

        // The position is changed directly, so a diagonal press moves about 1.41 pixels per frame.
        Position += velocity;
        MoveAndCollide(velocity, infiniteInertia: true, testOnly: true);

        var nearbyCharacters = GetNearbyCharacters();
        // The entries are copied to an array first, so removing keys inside the loop does not
        // change the collection being iterated.
        foreach (var old in actions.ToArray())
        {
            if (!nearbyCharacters.Any(c => c.GetInstanceId().Equals(old.Key)))
            {
                foreach (var action in old.Value)
                {
                    // The buttons may already be detached by GameWindow.SetActionsForRoom after a
                    // room change, so they are removed only when they still have a parent.
                    if (action.GetParent() != null)
                    {
                        action.GetParent().RemoveChild(action);
                    }
                    action.QueueFree();
                }
                actions.Remove(old.Key);
            }
        }

        foreach (var character in nearbyCharacters)
        {
            if (!actions.ContainsKey(character.GetInstanceId()))
            {
                actions[character.GetInstanceId()] = new List<PlayerCharacterAction>()
                {
                    new PlayerCharacterAction("Accuse " + character.Name, character, c => {
                        GD.Print("Accusing " + c.Name);
                        c.Accuse();
                    }),
                    new PlayerCharacterAction("Interrogate " + character.Name, character, c => {
                        GD.Print("Interrogating " + c.Name + ": " + c.Interrogate());
                        // Interrogate is called twice, but both calls give the same text because
                        // the red herring and the murderer's lies are fixed after their first use.
                        var bubble = new SpeechBubble(c.Interrogate(), c);
                        // The bubble goes into the character's room, so detaching that room also
                        // removes the bubble from view.
                        c.GetParent().AddChild(bubble);
                    })
                };
                foreach (var actionButton in actions[character.GetInstanceId()])
                {
                    game.RightActionContainer.AddChild(actionButton);
                }
            }
        }
    }

    /// <summary>
    /// Only rooms under the viewport are scanned, and the 64-pixel test compares global positions.
    /// </summary>
    private IEnumerable<Character> GetNearbyCharacters() => GetViewport().GetChildren()
        .OfType<Room>()
        .SelectMany(r => r.GetChildren().OfType<Character>().Where(c => !this.Equals(c) && this.GlobalPosition.DistanceTo(c.GlobalPosition) < 64))
        .ToArray();
}
