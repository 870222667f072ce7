/*
 * Checks three rules on their own, with no scene tree. GDRandom.Rangei includes both of its
 * bounds. TakeRandom removes what it returns. CharacterData.MoveToRoom leaves a guest listed in
 * its latest room only.
 */
using System.Linq;
using Xunit;

/// <summary>
/// The rules that dealing the guests and moving them rest on.
/// </summary>
public class RuleTests
{
    [Fact]
    public void RangeiGivesBothBoundsAndNothingOutside()
    {
        // With 1000 draws over three values, missing any one by chance has odds of about
        // 3·(2/3)^1000, so a failure means a bound is really never drawn.
        var drawn = Enumerable.Range(0, 1000).Select(_ => GDRandom.Rangei(3, 5)).Distinct().OrderBy(i => i);
        Assert.Equal(new[] { 3, 4, 5 }, drawn);
    }

    [Fact]
    public void TakeRandomNeverGivesAnElementTwice()
    {
        var values = Enumerable.Range(0, 10).ToList();
        // Ten takes from ten values: the sorted result equal to 0..9 shows no repeats, and the
        // empty list shows each take removed its element.
        var taken = Enumerable.Range(0, 10).Select(_ => GDRandom.TakeRandom(values)).ToList();
        Assert.Equal(Enumerable.Range(0, 10), taken.OrderBy(i => i));
        Assert.Empty(values);
    }

    [Fact]
    public void MoveToRoomListsAGuestInOneRoomOnly()
    {
        var guest = new CharacterData();
        var hall = new RoomData();
        var cellar = new RoomData();
        guest.MoveToRoom(hall);
        guest.MoveToRoom(cellar);
        Assert.Empty(hall.Characters);
        Assert.Same(guest, Assert.Single(cellar.Characters));
        Assert.Same(cellar, guest.Room);
    }
}
