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
    private readonly Play play = new Play();

    private GameWindow StartGame()
    {
        play.Run("press Start Game");
        play.Run("press Continue");
        return Assert.IsType<GameWindow>(play.Tree.CurrentScene);
    }

    [Fact]
    public void StartGameAndContinueOpenTheStudy()
    {
        var game = StartGame();
        var screen = play.Run("wait 0");

        var study = game.GetRoom("Study");
        Assert.Same(study, game.GetNode<Viewport>("VSplitContainer/ViewportContainer/Viewport").GetChildren().OfType<Room>().Single());
        Assert.Single(study.GetChildren().OfType<Player>());
        Assert.Contains("[Move to Library]", screen);
        Assert.Contains("[Move to Ballroom]", screen);
    }
}
