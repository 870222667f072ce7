using c = System.Collections.Generic;

public class RoomData
{
    public string Name { get; set; }
    public c.List<CharacterData> Characters { get; set; } = new c.List<CharacterData>();
}
