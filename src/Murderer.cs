/*
 * Represents the murderer: a Character that always holds the mask-colour clue but gives a false
 * colour, and whose Accuse opens the guilty scene. It also stores the true room and weapon, which
 * honest characters read through GameWindow.Murderer. Each lie is chosen on first use and then
 * kept, so repeated questioning returns the same false answer.
 */
using System;
using System.Linq;
using Godot;

public class Murderer : Character
{
    private static readonly Lazy<PackedScene> accusedGuiltyScene = new Lazy<PackedScene>(() => GD.Load<PackedScene>("res://AccusedGuilty.tscn"));

    public Room MurderRoom { get; }
    public Weapon MurderWeapon { get; }

    private readonly Lazy<Weapon> weaponLie;
    private readonly Lazy<Room> roomLie;
    private readonly Lazy<string> maskColorLie;

    /// <summary>
    /// Passing RevealInfo.MaskColor means questioning the murderer yields a colour clue that is
    /// false.
    /// </summary>
    public Murderer(string name, Room murderRoom, Weapon murderWeapon, (string, Color) maskColor, GameWindow game) : base(name, RevealInfo.MaskColor, maskColor, game)
    {
        MurderRoom = murderRoom;
        MurderWeapon = murderWeapon;

        weaponLie = new Lazy<Weapon>(() =>
        {
            var weapons = Enum.GetValues(typeof(Weapon)).OfType<Weapon>().Where(w => !w.Equals(MurderWeapon)).ToArray();
            return GDRandom.From(weapons);
        });
        roomLie = new Lazy<Room>(() =>
        {
            var rooms = game.Rooms.Where(r => r != murderRoom).ToArray();
            return GDRandom.From(rooms);
        });
        maskColorLie = new Lazy<string>(() =>
        {
            // Names are compared case-insensitively against the murderer's own colour, so the lie
            // never names it. With six colours this leaves five choices.
            var masks = Constants.MaskColors.Where(c => !c.Item1.Equals(MaskColor, StringComparison.OrdinalIgnoreCase)).ToArray();
            return GDRandom.From(masks).Item1;
        });
    }

    protected override string Revelation()
    {
        switch (revealInfo)
        {
            case RevealInfo.None:
                return string.Empty;
            case RevealInfo.Weapon:
                return weaponLie.Value.ToString().ToLowerInvariant();
            case RevealInfo.Room:
                return roomLie.Value.RoomName.ToLowerInvariant();
            case RevealInfo.MaskColor:
                return maskColorLie.Value.ToLowerInvariant();
            default:
                throw new NotImplementedException();
        }
    }

    public override void Accuse()
    {
        GetTree().ChangeSceneTo(accusedGuiltyScene.Value);
    }
}
