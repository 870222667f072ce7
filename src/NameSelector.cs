/// <summary>
/// Lists the suspects' first names. GameWindow copies the list and draws without replacement, so
/// names never repeat and a game can hold at most 35 characters.
/// </summary>
static class NameSelector
{
    public static readonly string[] PossibleNames = new[]{
        "Sam", "Jon", "John", "Ashley",
        "Gregory", "Gordon", "Samantha",
        "Theodora", "Beatrice", "Benedict",
        "Asher", "Elijah", "Bianca", "Felicity",
        "Evangeline", "Quinn", "Felix", "Alexander",
        "Roland", "Estelle", "Edward", "Frederick",
        "Thomas", "Henry", "Gus", "Victor", "Harvey",
        "Elizabeth", "Evelyn", "Edith", "Pearl", "Ruby",
        "Florence", "Maude", "Violet"
    };
}
