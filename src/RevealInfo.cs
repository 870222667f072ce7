/// <summary>
/// The kind of clue a character gives; None means it speaks a red herring.
/// </summary>
public enum RevealInfo
{
    None,
    Weapon,
    Room,
    MaskColor,
}
