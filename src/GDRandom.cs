/*
 * Provides random helpers on Godot's generator, which the static constructor seeds once; every
 * picker goes through Rangei.
 */
using System.Collections.Generic;
using System.Linq;
using Godot;

internal static class GDRandom
{
    static GDRandom()
    {
        GD.Randomize();
    }

    /// <summary>
    /// Both bounds are inclusive, e.g. Rangei(1, 3): Randi() % 3 gives 0 to 2, and adding 1 gives 1
    /// to 3.
    /// </summary>
    public static int Rangei(int min, int max) => min + (int)(GD.Randi() % (max - min + 1));

    public static T From<T>(T[] values) => values[Rangei(0, values.Length - 1)];

    public static T From<T>(ICollection<T> values) => values.ElementAt(Rangei(0, values.Count - 1));

    public static T TakeRandom<T>(List<T> values)
    {
        var index = Rangei(0, values.Count - 1);
        var returnValue = values[index];
        values.RemoveAt(index);
        return returnValue;
    }
}
