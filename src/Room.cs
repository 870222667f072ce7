/*
 * A room node set up in the editor with a name, size, player start and neighbour names. It mirrors
 * its name into a RoomData and reparents characters into itself.
 */
using System.Collections.Generic;
using Godot;

public class Room : Node2D
{
    private string roomName;
    [Export(PropertyHint.None, "")]
    public string RoomName
    {
        get => roomName;
        set
        {
            roomName = value;
            // Keeps RoomData.Name in step when the name is assigned after construction.
            RoomData.Name = value;
        }
    }

    [Export(PropertyHint.None, "")]
    public Vector2 Size { get; set; }

    [Export(PropertyHint.None, "")]
    public Vector2 PlayerStartPosition { get; set; }

    [Export(PropertyHint.None, "")]
    public List<string> Neighbors { get; set; }

    public RoomData RoomData { get; }

    public Room()
    {
        // RoomName is still null here, so the real name only reaches RoomData through the setter.
        RoomData = new RoomData()
        {
            Name = RoomName
        };
    }

    // Called when the node enters the scene tree for the first time.
    public override void _Ready()
    {
        GetNode<Label>("RoomName").Text = RoomName;
    }

    // Called every frame. 'delta' is the elapsed time since the previous frame.
    public override void _Process(float delta)
    {
    }

    internal void AddCharacter(Character character, Vector2 position)
    {
        // A node can have only one parent, so the character is detached from its old parent first.
        character.GetParent()?.RemoveChild(character);
        this.AddChild(character);
        character.CharacterData.MoveToRoom(RoomData);
        character.Position = position;
    }

    /// <summary>
    /// The player is always placed at this room's PlayerStartPosition.
    /// </summary>
    internal void AddPlayer(Character player) => AddCharacter(player, PlayerStartPosition);
}
