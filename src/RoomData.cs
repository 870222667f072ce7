/*
 * A plain record of a room's name and the character data inside it.
 */
using System.Collections.Generic;

public class RoomData
{
    public string Name { get; set; }
    public List<CharacterData> Characters { get; set; } = new List<CharacterData>();
}
