/// <summary>
/// The possible murder weapons, whose names are lowercased into clue text.
/// </summary>
public enum Weapon
{
    Candlestick,
    Knife,
    Poison,
    Rope,
}
