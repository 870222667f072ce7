/*
 * Records which RoomData a character is in and keeps both rooms' Characters lists in step whenever
 * it moves.
 */
using System.Collections.Generic;

public class CharacterData
{
    public RoomData Room { get; private set; }

    public void MoveToRoom(RoomData room)
    {
        if (this.Room != null)
        {
            this.Room.Characters.Remove(this);
        }
        room.Characters.Add(this);
        this.Room = room;
    }
}
