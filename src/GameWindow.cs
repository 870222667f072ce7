/*
 * Runs one game in a split window. When the node is ready it finds the Room nodes under its
 * viewport and deals out two characters per room, with the murderer at index 0. It then builds
 * each as a Character or a Murderer and places it at a random spot in its room. MoveToRoom keeps
 * only the target room attached to the viewport, moves the player there and rebuilds the move
 * buttons from that room's neighbours. Node lookups are lazy, and the player is created and added
 * to the viewport on first access.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Godot;

public class GameWindow : HSplitContainer
{
    private const string viewportPath = "VSplitContainer/ViewportContainer/Viewport";
    private readonly Lazy<Viewport> viewport;
    private readonly Lazy<Room[]> rooms;
    private readonly Lazy<Character> player;
    private readonly Lazy<Node> rightActionContainer;

    private Viewport Viewport => viewport.Value;
    public Room[] Rooms => rooms.Value;
    private Character Player => player.Value;
    public Node RightActionContainer => rightActionContainer.Value;

    private Murderer murderer;
    public Murderer Murderer => murderer;

    public GameWindow()
    {
        this.viewport = new Lazy<Viewport>(() => GetNode<Viewport>(viewportPath));
        // The array is captured on first access, and later detached rooms stay in it. The first
        // access must therefore happen while every room is still a child of the viewport.
        this.rooms = new Lazy<Room[]>(() => Viewport.GetChildren().OfType<Room>().ToArray());
        this.player = new Lazy<Character>(() =>
        {
            var player = new Player(this);
            Viewport.AddChild(player);
            return player;
        });
        this.rightActionContainer = new Lazy<Node>(() => GetNode<VFlowContainer>("MarginContainer/VFlowContainer"));
    }

    // Called when the node enters the scene tree for the first time.
    public override void _Ready()
    {
        var numRooms = Rooms.Length;
        var numMaskColors = Constants.MaskColors.Length;
        // The room pool below gives each room index exactly twice, so every room receives two
        // characters.
        var numCharacters = numRooms * 2;
        var numRevealInfo = Enum.GetNames(typeof(RevealInfo)).Length;
        var numWeapon = Enum.GetNames(typeof(Weapon)).Length;

        var roomIndices = new int[numCharacters];
        var revealInfos = new RevealInfo[numCharacters];
        var maskColorIndices = new int[numCharacters];
        var characterNames = new string[numCharacters];

        var roomIndexPool = new List<int>();
        // Halving with i >> 1 gives each room index twice, e.g. three rooms give 0, 0, 1, 1, 2, 2.
        for (int i = 0; i < numCharacters; ++i) roomIndexPool.Add(i >> 1);
        var maskColorIndexPool = new List<int>();
        for (int i = 0; i < numMaskColors; ++i) maskColorIndexPool.Add(i);
        var revealInfoPool = new List<RevealInfo>();
        // Starts at 1 to leave out RevealInfo.None, which leaves the three clue kinds.
        for (int i = 1; i < numRevealInfo; ++i) revealInfoPool.Add((RevealInfo)i);
        var possibleNames = NameSelector.PossibleNames.ToList();

        var murdererIndex = 0;
        roomIndices[murdererIndex] = GDRandom.TakeRandom(roomIndexPool);
        // Taking the murderer's colour out of the pool means the other characters, who draw from
        // what remains, never share it.
        maskColorIndices[murdererIndex] = GDRandom.TakeRandom(maskColorIndexPool);
        revealInfos[murdererIndex] = (RevealInfo)GDRandom.Rangei(1, numRevealInfo - 1);
        characterNames[murdererIndex] = GDRandom.TakeRandom(possibleNames);

        // Characters 1 to 3 each take a different clue kind from the pool, so each kind has
        // exactly one honest witness.
        for (int i = 1; i < numRevealInfo; ++i)
        {
            roomIndices[i] = GDRandom.TakeRandom(roomIndexPool);
            maskColorIndices[i] = GDRandom.From(maskColorIndexPool);
            revealInfos[i] = GDRandom.TakeRandom(revealInfoPool);
            characterNames[i] = GDRandom.TakeRandom(possibleNames);
        }

        // Everyone else gets no clue. Fewer than two rooms would run the loops above past the
        // arrays, and more than 35 characters would empty the name pool.
        for (int i = numRevealInfo; i < numCharacters; ++i)
        {
            roomIndices[i] = GDRandom.TakeRandom(roomIndexPool);
            maskColorIndices[i] = GDRandom.From(maskColorIndexPool);
            revealInfos[i] = RevealInfo.None;
            characterNames[i] = GDRandom.TakeRandom(possibleNames);
        }

        for (int i = 0; i < numCharacters; ++i)
        {
            Character character;
            if (i == murdererIndex)
            {
                // The weapon is drawn uniformly from every Weapon value.
                murderer = new Murderer(characterNames[i], Rooms[roomIndices[i]], (Weapon)GDRandom.Rangei(0, numWeapon - 1), Constants.MaskColors[maskColorIndices[i]], this);
                character = murderer;
            }
            else
            {
                character = new Character(characterNames[i], revealInfos[i], Constants.MaskColors[maskColorIndices[i]], this);
            }
            // Each axis of the position is an integer between 100 and 400 inclusive.
            Rooms[roomIndices[i]].AddCharacter(character, new Vector2(GDRandom.Rangei(100, 400), GDRandom.Rangei(100, 400)));
        }
    }

    private void SetActionsForRoom(Room room)
    {
        foreach (var action in RightActionContainer.GetChildren().OfType<Node>())
        {
            RightActionContainer.RemoveChild(action);
            // The player's own buttons are freed by the player, which still holds them.
            if (action is MoveAction) action.QueueFree();
        }
        foreach (var action in GetMoveActionButtons(room))
        {
            RightActionContainer.AddChild(action);
        }
    }

    private IEnumerable<MoveAction> GetMoveActionButtons(Room room)
    {
        // A neighbour name that matches no room makes GetRoom return null, which then fails on
        // r.RoomName.
        return room.Neighbors.Select(n => GetRoom(n)).Select(r => new MoveAction()
        {
            Text = "Move to " + r.RoomName,
            MoveToRoomName = r.RoomName,
            Game = this,
        });
    }

    public void MoveToRoom(string roomName)
    {
        foreach (var room in Rooms)
        {
            // The match here is exact, unlike GetRoom; the buttons pass the room's own RoomName,
            // so they match.
            if (room.RoomName.Equals(roomName, StringComparison.Ordinal))
            {
                // The room is re-added only when detached, since a node cannot be added to the
                // same parent twice.
                if (!Viewport.Equals(room.GetParent()))
                {
                    GD.Print("Enabling '" + room.RoomName + "'|'" + roomName + "'");
                    Viewport.AddChild(room);
                }
                // The first call creates the player lazily and adds it to the viewport; AddPlayer
                // then reparents it into this room.
                room.AddPlayer(this.Player);
                SetActionsForRoom(room);
                room.Visible = true;
            }
            else if (Viewport.Equals(room.GetParent()))
            {
                GD.Print("Disabling '" + room.RoomName + "'|'" + roomName + "'");
                // Detaching the room, rather than only hiding it, keeps its characters out of
                // Player.GetNearbyCharacters, which only scans rooms under the viewport.
                Viewport.RemoveChild(room);
                room.Visible = false;
            }
        }
    }

    public Room GetRoom(string roomName)
    {
        // Case-insensitive match that returns null when no room has that name.
        return Rooms.FirstOrDefault(r => r.RoomName.Equals(roomName, StringComparison.OrdinalIgnoreCase));
    }
}
