// Stands in for Godot 3's C# API: the node types that the game builds, with the properties that it
// sets. Nothing is drawn and nothing collides.
namespace Godot
{
    public class CanvasItem : Node
    {
        public bool Visible { get; set; } = true;
        public Color Modulate { get; set; } = new Color(1, 1, 1);
    }

    public class Node2D : CanvasItem
    {
        public Vector2 Position { get; set; }
        public Vector2 GlobalPosition => GetParent() is Node2D parent ? parent.GlobalPosition + Position : Position;
    }

    public class KinematicCollision2D : Object
    {
    }

    public class KinematicBody2D : Node2D
    {
        /// <summary>
        /// There are no physics here: nothing is ever hit, and the body is not moved.
        /// </summary>
        public KinematicCollision2D MoveAndCollide(Vector2 relVec, bool infiniteInertia = true, bool excludeRaycastShapes = true, bool testOnly = false) => null;
    }

    public class Sprite : Node2D
    {
        public Texture Texture { get; set; }
    }

    public class CollisionShape2D : Node2D
    {
        public Shape2D Shape { get; set; }
    }

    public class Control : CanvasItem
    {
        public Vector2 RectGlobalPosition { get; set; }
    }

    public class Button : Control
    {
        public string Text { get; set; }
    }

    public class Label : Control
    {
        public string Text { get; set; }
    }

    public class NinePatchRect : Control
    {
    }

    public class HSplitContainer : Control
    {
    }

    public class VFlowContainer : Control
    {
    }

    public class Viewport : Node
    {
    }

    public class CanvasLayer : Node
    {
        public int Layer { get; set; }
        public bool Visible { get; set; } = true;
    }

    /// <summary>
    /// Starts the first time it enters the tree when Autostart is set, counts down in the frames
    /// while it is in the tree, and emits "timeout" each time WaitTime has run.
    /// </summary>
    public class Timer : Node
    {
        private bool started;
        private float timeLeft;

        public float WaitTime { get; set; } = 1;
        public bool Autostart { get; set; }

        // Called when the node enters the scene tree for the first time.
        public override void _Ready()
        {
            started = Autostart;
            timeLeft = WaitTime;
        }

        // Called every frame. 'delta' is the elapsed time since the previous frame.
        public override void _Process(float delta)
        {
            if (started && (timeLeft -= delta) <= 0)
            {
                timeLeft += WaitTime;
                EmitSignal("timeout");
            }
        }
    }
}
