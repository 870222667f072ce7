/*
 * Plays the game end to end through Play, typing the same commands a user would and checking both
 * the returned screen text and the node tree. Each test gets a new Play, which means a new
 * SceneTree with Main.tscn current. StartGame presses through the menu and the instructions to
 * reach the GameWindow. StandBy and Walk then bring the player to a guest, StandBy through move
 * buttons and a direct position, Walk through held move actions.
 */
using System.Linq;
using Godot;
using Xunit;

// Input and the random source are shared by every game, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The game's jobs, played from res://Main.tscn through play/'s scenes and the stand-in's frames.
/// </summary>
public class GameTests
{
    private const string viewportPath = "VSplitContainer/ViewportContainer/Viewport";
    /// <summary>
    /// xUnit builds a new test-class instance for every test, so no Play or scene tree carries over
    /// from one test to the next.
    /// </summary>
    private readonly Play play = new Play();

    private GameWindow StartGame()
    {
        play.Run("press Start Game");
        play.Run("press Continue");
        return Assert.IsType<GameWindow>(play.Tree.CurrentScene);
    }

    /// <summary>
    /// Only the direct children of each room are searched, and the Player is left out, so the array
    /// holds just the dealt guests.
    /// </summary>
    private static Character[] Guests(GameWindow game) =>
        game.Rooms.SelectMany(room => room.GetChildren().OfType<Character>()).Where(c => !(c is Player)).ToArray();

    private static Player PlayerIn(Room room) => room.GetChildren().OfType<Player>().Single();

    /// <summary>
    /// Goes from the Study to the guest's room by the move buttons and puts the player next to it.
    /// </summary>
    private void StandBy(Character guest)
    {
        // The rooms' neighbours form a ring, so the Kitchen cannot be reached from the Study in
        // one press; it is reached through the Library. For example, a guest in the Kitchen takes
        // "Move to Library" and then "Move to Kitchen", and a guest in the Ballroom takes one
        // press.
        var room = (Room)guest.GetParent();
        if (room.RoomName == "Kitchen")
        {
            play.Run("press Move to Library");
        }
        if (room.RoomName != "Study")
        {
            play.Run("press Move to " + room.RoomName);
        }
        // The position is set directly instead of walking there. "wait 0" runs Math.Round(0) = 0
        // extra frames, and then Frame runs one, so the game sees the new position before the
        // screen is read.
        PlayerIn(room).Position = guest.Position;
        play.Run("wait 0");
    }

    /// <summary>
    /// The sign of the distance picks the action, and the frame count is the distance cast to int.
    /// For example, -37.6 becomes "hold move_left 37". Run then adds one more frame before
    /// returning the screen.
    /// </summary>
    private string Walk(float distance, string forward, string back) =>
        play.Run(distance >= 0 ? "hold " + forward + " " + (int)distance : "hold " + back + " " + (int)-distance);

    [Fact]
    public void StartGameAndContinueOpenTheStudy()
    {
        var game = StartGame();
        var screen = play.Run("wait 0");

        var study = game.GetRoom("Study");
        // The Study must be the only room under the Viewport, which means the other three were
        // taken out of the tree.
        Assert.Same(study, game.GetNode<Viewport>(viewportPath).GetChildren().OfType<Room>().Single());
        Assert.Equal(new Vector2(250, 250), PlayerIn(study).Position);
        Assert.Contains("[Move to Library]", screen);
        Assert.Contains("[Move to Ballroom]", screen);
    }

    [Fact]
    public void DealingGivesEachRoomTwoGuestsOneMurdererAndOneOfEachClue()
    {
        var game = StartGame();
        var guests = Guests(game);

        Assert.All(game.Rooms, room => Assert.Equal(2, guests.Count(g => g.GetParent() == room)));
        Assert.Equal(guests.Length, guests.Select(g => g.Name).Distinct().Count());
        var murderer = Assert.Single(guests.OfType<Murderer>());
        Assert.Same(game.Murderer, murderer);
        Assert.Same(murderer.MurderRoom, murderer.GetParent());
        var others = guests.Where(g => g != murderer).ToArray();
        // No other guest shares the murderer's mask colour, so the colour clue points to exactly
        // one guest.
        Assert.DoesNotContain(others, g => g.MaskColor == murderer.MaskColor);
        var said = others.Select(g => g.Interrogate()).ToArray();
        Assert.Single(said, s => s.StartsWith("The murderer used a "));
        Assert.Single(said, s => s.StartsWith("The murder was committed in the "));
        Assert.Single(said, s => s.StartsWith("The murderer is wearing a "));
        // Every honest guest who holds none of the three clues must say one of the red herrings.
        Assert.Equal(others.Length - 3, said.Count(s => Constants.RedHerrings.Contains(s)));
    }

    [Fact]
    public void MovingToTheLibraryShowsOnlyTheLibrary()
    {
        var game = StartGame();
        var studyMoves = game.RightActionContainer.GetChildren();
        var screen = play.Run("press Move to Library");

        var library = Assert.Single(game.GetNode<Viewport>(viewportPath).GetChildren().OfType<Room>());
        Assert.Equal("Library", library.RoomName);
        Assert.All(Guests(game).Where(g => g.GetParent() == library), g => Assert.Contains(g.Name + ", ", screen));
        Assert.Equal(new Vector2(250, 250), PlayerIn(library).Position);
        Assert.Contains("[Move to Study]", screen);
        Assert.Contains("[Move to Kitchen]", screen);
        Assert.DoesNotContain("[Move to Ballroom]", screen);
        Assert.DoesNotContain("[Move to Library]", screen);
        // The Study's buttons were captured before the move (GetChildren returns a copy). They
        // must all be freed by the frame that the press ran.
        Assert.DoesNotContain(studyMoves, Object.IsInstanceValid);
    }

    [Fact]
    public void WalkingUpToAGuestOffersToAccuseAndInterrogateIt()
    {
        var game = StartGame();
        var study = game.GetRoom("Study");
        var player = PlayerIn(study);
        var guest = Guests(game).First(g => g.GetParent() == study);
        var actions = new[] { "[Accuse " + guest.Name + "]", "[Interrogate " + guest.Name + "]" };

        Walk(guest.Position.x - player.Position.x, "move_right", "move_left");
        var screen = Walk(guest.Position.y - player.Position.y, "move_down", "move_up");
        Assert.All(actions, action => Assert.Contains(action, screen));
        var buttons = game.RightActionContainer.GetChildren().OfType<PlayerCharacterAction>().ToArray();
        // Walking 100 frames away must remove the two action buttons and free them. Walking the
        // same 100 frames back must bring them back.
        screen = play.Run("hold move_right 100");
        Assert.All(actions, action => Assert.DoesNotContain(action, screen));
        Assert.DoesNotContain(buttons, Object.IsInstanceValid);
        screen = play.Run("hold move_left 100");
        Assert.All(actions, action => Assert.Contains(action, screen));
    }

    [Fact]
    public void GuestsTellTheTruthTheMurdererLiesAndTheBubbleGoesAfterTenSeconds()
    {
        var game = StartGame();
        var murderer = game.Murderer;
        var guests = Guests(game);
        var said = guests.Select(g => g.Interrogate()).ToArray();

        var truths = new[]
        {
            "The murderer used a " + murderer.MurderWeapon.ToString().ToLowerInvariant() + ".",
            "The murder was committed in the " + murderer.MurderRoom.RoomName.ToLowerInvariant() + ".",
            "The murderer is wearing a " + murderer.MaskColor.ToLowerInvariant() + " mask.",
        };
        var honest = guests.Where(g => g != murderer).Select(g => g.Interrogate()).ToArray();
        Assert.All(truths, truth => Assert.Contains(truth, honest));
        var lies = Constants.MaskColors.Select(c => c.Item1).Where(c => c != murderer.MaskColor)
            .Select(c => "The murderer is wearing a " + c.ToLowerInvariant() + " mask.");
        Assert.Contains(murderer.Interrogate(), lies);
        // A second round of questions must give the same answers, so each guest's line is fixed
        // for the whole game.
        Assert.Equal(said, guests.Select(g => g.Interrogate()));

        var guest = guests.First(g => g.GetParent() == game.GetRoom("Study"));
        StandBy(guest);
        Assert.Contains(guest.Interrogate(), play.Run("press Interrogate " + guest.Name));
        var bubble = guest.GetParent().GetChildren().OfType<SpeechBubble>().Single();
        // With a frame of 1f/60, 9.8 seconds rounds to 588 frames and 0.2 seconds to 12, each with
        // one extra frame from Frame. Since the press, the bubble has seen 1 + 589 = 590 frames,
        // still under 600, and then 603, past 600.
        Assert.Contains(guest.Interrogate(), play.Run("wait 9.8"));
        Assert.DoesNotContain(guest.Interrogate(), play.Run("wait 0.2"));
        Assert.False(Object.IsInstanceValid(bubble));
    }

    [Fact]
    public void AccusingOpensTheResultAndBackToMenuStartsANewGame()
    {
        var game = StartGame();
        var innocent = Guests(game).First(g => !(g is Murderer));
        StandBy(innocent);
        play.Run("press Accuse " + innocent.Name);
        Assert.Equal("AccusedInnocent", play.Tree.CurrentScene.Name);
        play.Run("press Back to menu");
        Assert.Equal("Main", play.Tree.CurrentScene.Name);

        // Back to menu built a new Main from its PackedScene, so the old GameWindow is gone and a
        // fresh game with new guests is started and assigned.
        game = StartGame();
        StandBy(game.Murderer);
        play.Run("press Accuse " + game.Murderer.Name);
        Assert.Equal("AccusedGuilty", play.Tree.CurrentScene.Name);
        play.Run("press Back to menu");
        Assert.Equal("Main", play.Tree.CurrentScene.Name);
    }
}
