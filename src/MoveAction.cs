using Godot;

public class MoveAction : Button
{
    public string MoveToRoomName { get; set; }
    public GameWindow Game { get; set; }

    public MoveAction()
    {
        // Connected in code because these buttons are built at runtime, not in a scene.
        Connect("pressed", this, nameof(MoveActionPressed));
    }

    // Called when the node enters the scene tree for the first time.
    public override void _Ready()
    {
    }

    public void MoveActionPressed()
    {
        GD.Print("MoveActionPressed");
        this.Game.MoveToRoom(this.MoveToRoomName);
    }
}
