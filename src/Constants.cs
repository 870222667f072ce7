/*
 * Holds the shared game tables: mask colour names paired with their tints, and the filler lines
 * spoken by characters who hold no clue.
 */
using Godot;

static class Constants
{
    /// <summary>
    /// The name appears in clue text and is compared case-insensitively by Murderer when it picks a
    /// lie; the Color tints the mask. GameWindow removes the murderer's entry before dealing the
    /// others, so no other character shares the murderer's colour.
    /// </summary>
    public static readonly (string, Color)[] MaskColors = new[] {
        ("Blue", Colors.Blue),
        ("Green", Colors.Green),
        ("Red", Colors.Red),
        ("Purple", Colors.Purple),
        ("Yellow", Colors.Yellow),
        ("Orange", Colors.Orange),
    };

    /// <summary>
    /// One entry is returned by InterrogatePhrase for characters with RevealInfo.None and then
    /// passes through string.Format. A brace in an entry would therefore be read as a format item.
    /// </summary>
    public static readonly string[] RedHerrings = new[]
    {
        "Tonight we honor what was lost. But we also commemorate what we found.",
        "Sometimes people leave you, halfway through the wood. Do not let it grieve you, no one leaves for good.",
        "They say that life is 'tit for tat', and that's the way I live. So I deserve a lot of 'tat' for what I've got to give.",
        "The dog you really got to dread is the one that howls inside your head.",
        "The price of love is loss but still we pay; we love anyway.",
        "Do you read obituaries and feel jealous of the dead?",
        "No good deed goes unpunished. No act of charity goes unresented.",
        "What makes a monster and what makes a man?",
        "You pile up enough tomorrows and you'll find you've collected nothing but a lot of empty yesterdays.",
        "I was raised to be charming, not sincere.",
        "With a change of perspective nothing's defective.",
        "Life's a banquet and most poor sons o' bitches are starving to death.",
        "I completely blacked out. It wasn't 'til later when I was washing the blood off my hands I even knew they were dead.",
        "Will I wake tomorrow from this nightmare?",
        "Everything in life is only for now.",
        "Kiss today goodbye and point me toward tomorrow.",
        "It was a ball, it was a blast; and it's a shame it couldn't last, but every chapter has to end you must agree.",
        "Always look at the bright side of life.",
        "Nothing's gonna change if you don't change it.",
        "Today at least you're you and that's enough.",
        "I want adventure in the great wide somewhere.",
        "Don't rain on my parade.",
        "The things we do today will be tomorrow's news.",
        "Life is pandemonium.",
        "What I am you made me. What you gave I own. But if I look back I'll never go.",
        "Just be who you wanna be. Never let 'em tell you who you ought to be.",
        "For the wretched of the Earth there is a flame that never dies. Even the darkest night will end and the sun will rise.",
    };
}
