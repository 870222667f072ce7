// Stands in for Godot 3's C# API: resources and their cache, PackedScene, GD and Input. No file is
// read: a scene is a function that builds its node tree, and any other path loads as a Texture.
using System;
using System.Collections.Generic;

namespace Godot
{
    public class Resource : Object
    {
        public string ResourcePath { get; private set; }

        public void TakeOverPath(string path)
        {
            ResourcePath = path;
            ResourceLoader.Cache[path] = this;
        }
    }

    public class Texture : Resource
    {
    }

    public class Shape2D : Resource
    {
    }

    public class CircleShape2D : Shape2D
    {
        public float Radius { get; set; }
    }

    public class PackedScene : Resource
    {
        private readonly Func<Node> build;

        public PackedScene(Func<Node> build) => this.build = build;

        public T Instance<T>() where T : class => (T)(object)build();
    }

    public static class ResourceLoader
    {
        internal static readonly Dictionary<string, Resource> Cache = new Dictionary<string, Resource>();

        public static T Load<T>(string path) where T : class
        {
            // A path that is not in the cache gives a new Texture here, stored under that path.
            // Godot would instead read the file, and give null when there is none.
            if (!Cache.ContainsKey(path))
            {
                new Texture().TakeOverPath(path);
            }
            return (T)(object)Cache[path];
        }
    }

    public static class GD
    {
        private static Random random = new Random();

        public static T Load<T>(string path) where T : class => ResourceLoader.Load<T>(path);

        public static void Print(string what) => Console.WriteLine(what);

        public static void Randomize() => random = new Random();

        public static uint Randi() => (uint)random.NextInt64(1L << 32);
    }

    public static class Input
    {
        private static readonly HashSet<string> pressedActions = new HashSet<string>();

        public static bool IsActionPressed(string action) => pressedActions.Contains(action);

        public static void ActionPress(string action) => pressedActions.Add(action);

        public static void ActionRelease(string action) => pressedActions.Remove(action);
    }
}
