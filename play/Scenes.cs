// Stands in for the game's Godot scene files (.tscn): each function builds the node tree that its
// scene holds, with the exported values and the "pressed" connections to the scripts.
using System.Collections.Generic;
using Godot;

/// <summary>
/// Each scene is kept as a builder function wrapped in a PackedScene, so every instance is a fresh
/// tree. That is why going back to Main after a game gives a new Start Game button and not the old
/// one.
/// </summary>
internal static class Scenes
{
    /// <summary>
    /// Puts the five scenes that the scripts load in the resource cache.
    /// </summary>
    public static void Register()
    {
        // Play's static constructor runs this before its first ChangeScene. A path loaded before
        // it is registered would be cached as a Texture, and the cast to PackedScene would then
        // throw.
        new PackedScene(MainScene).TakeOverPath("res://Main.tscn");
        new PackedScene(InstructionsScene).TakeOverPath("res://NewGameInstructions.tscn");
        new PackedScene(GameWindowScene).TakeOverPath("res://GameWindow.tscn");
        new PackedScene(AccusedInnocentScene).TakeOverPath("res://AccusedInnocent.tscn");
        new PackedScene(AccusedGuiltyScene).TakeOverPath("res://AccusedGuilty.tscn");
    }

    private static Node MainScene() => With(new Control() { Name = "Main" },
        Pressed(new StartGameButton() { Text = "Start Game" }, nameof(StartGameButton.StartGameButtonPressed)));

    private static Node InstructionsScene() => With(new Control() { Name = "NewGameInstructions" },
        new Label() { Text = "A guest has been murdered, and the murderer hides among the masked guests. Walk up to a guest to interrogate or accuse them." },
        new Label() { Text = "One guest knows the weapon, one the room and one the murderer's mask colour; the murderer lies. Accuse the one you think did it." },
        Pressed(new ContinueButton() { Text = "Continue" }, nameof(ContinueButton.ContinueButtonPressed)));

    /// <summary>
    /// The rooms' Neighbors lists form a ring: the Study joins the Library and the Ballroom, and
    /// the Kitchen joins the same two, so the Kitchen is two moves from the Study. The tests find
    /// the Viewport by the path VSplitContainer/ViewportContainer/Viewport, which these names must
    /// keep.
    /// </summary>
    private static Node GameWindowScene() => With(new GameWindow() { Name = "GameWindow" },
        With(new Control() { Name = "VSplitContainer" },
            With(new Control() { Name = "ViewportContainer" },
                With(new Viewport() { Name = "Viewport" },
                    Room("Study", "Library", "Ballroom"),
                    Room("Library", "Study", "Kitchen"),
                    Room("Ballroom", "Study", "Kitchen"),
                    Room("Kitchen", "Library", "Ballroom")))),
        With(new Control() { Name = "MarginContainer" },
            new VFlowContainer() { Name = "VFlowContainer" }));

    private static Node AccusedInnocentScene() => With(new Control() { Name = "AccusedInnocent" },
        new Label() { Text = "That guest was innocent. The murderer got away." },
        Pressed(new InnocentButton() { Text = "Back to menu" }, nameof(InnocentButton.InnocentButtonPressed)));

    private static Node AccusedGuiltyScene() => With(new Control() { Name = "AccusedGuilty" },
        new Label() { Text = "You caught the murderer!" },
        Pressed(new GuiltyButton() { Text = "Back to menu" }, nameof(GuiltyButton.GuiltyButtonPressed)));

    /// <summary>
    /// Every room gets the same start position, (250, 250), which the tests expect after each move,
    /// and an empty Label named RoomName as its only child.
    /// </summary>
    private static Room Room(string roomName, params string[] neighbors) => With(new Room()
    {
        Name = roomName,
        RoomName = roomName,
        PlayerStartPosition = new Vector2(250, 250),
        Neighbors = new List<string>(neighbors),
    }, new Label() { Name = "RoomName" });

    /// <summary>
    /// The children are added while the node is in no tree, so no _Ready runs here. All of them
    /// run, children before parents, when ChangeSceneTo puts the instance under Root. Returning T
    /// keeps the concrete type, so calls can nest.
    /// </summary>
    private static T With<T>(T node, params Node[] children) where T : Node
    {
        foreach (var child in children)
        {
            node.AddChild(child);
        }
        return node;
    }

    /// <summary>
    /// The button is connected to itself, and EmitSignal looks the method up by name with
    /// reflection. So the method must be a public one on the button's own type, and nameof keeps
    /// the name in step if it is renamed.
    /// </summary>
    private static Button Pressed(Button button, string method)
    {
        button.Connect("pressed", button, method);
        return button;
    }
}
