// Stands in for Godot 3's C# API: Object with its signals, Node and the scene tree, NodePath and
// SceneTree. A plain working node tree; no drawing and no physics.
using System.Collections.Generic;

namespace Godot
{
    public class Object
    {
        private static ulong lastInstanceId;
        private readonly ulong instanceId = ++lastInstanceId;
        private readonly List<(string Signal, Object Target, string Method)> connections = new List<(string, Object, string)>();
        internal bool Freed;

        public ulong GetInstanceId() => instanceId;

        public static bool IsInstanceValid(Object instance) => instance != null && !instance.Freed;

        public void Connect(string signal, Object target, string method) => connections.Add((signal, target, method));

        /// <summary>
        /// Calls the target's public method of each connection; goes over a copy, so a handler may
        /// remove its own node or connect anew.
        /// </summary>
        public void EmitSignal(string signal)
        {
            foreach (var connection in connections.ToArray())
            {
                if (connection.Signal == signal)
                {
                    connection.Target.GetType().GetMethod(connection.Method).Invoke(connection.Target, null);
                }
            }
        }
    }

    public class NodePath
    {
        private readonly string path;

        public NodePath(string path) => this.path = path;

        public static implicit operator NodePath(string path) => new NodePath(path);

        public override string ToString() => path;
    }

    public class Node : Object
    {
        private readonly List<Node> children = new List<Node>();
        private Node parent;
        private SceneTree tree;
        private bool ready;

        public string Name { get; set; }

        public void AddChild(Node node)
        {
            children.Add(node);
            node.parent = this;
            if (tree != null)
            {
                node.Enter(tree);
            }
        }

        public void RemoveChild(Node node)
        {
            children.Remove(node);
            node.parent = null;
            node.SetTree(null);
        }

        public Node GetParent() => parent;

        public List<Node> GetChildren() => new List<Node>(children);

        public Node GetNodeOrNull(NodePath path)
        {
            var node = this;
            foreach (var name in path.ToString().Split('/'))
            {
                node = node?.children.Find(child => child.Name == name);
            }
            return node;
        }

        public T GetNode<T>(NodePath path) where T : class =>
            (T)(object)(GetNodeOrNull(path) ?? throw new KeyNotFoundException("No node at '" + path + "' under " + Name));

        public SceneTree GetTree() => tree;

        public Viewport GetViewport()
        {
            var node = parent;
            while (node != null && !(node is Viewport))
            {
                node = node.parent;
            }
            return (Viewport)node;
        }

        /// <summary>
        /// The node, in the tree or not, leaves its parent and is freed with all below it at the
        /// end of the frame.
        /// </summary>
        public void QueueFree() => (tree ?? SceneTree.MainLoop).FreeQueue.Add(this);

        public virtual void _Ready()
        {
        }

        public virtual void _Process(float delta)
        {
        }

        /// <summary>
        /// Enters the whole subtree, then readies each node that was never ready, children before
        /// their parent.
        /// </summary>
        internal void Enter(SceneTree tree)
        {
            SetTree(tree);
            Ready();
        }

        private void SetTree(SceneTree tree)
        {
            this.tree = tree;
            children.ForEach(child => child.SetTree(tree));
        }

        private void Ready()
        {
            foreach (var child in children.ToArray())
            {
                child.Ready();
            }
            if (!ready)
            {
                ready = true;
                _Ready();
            }
        }

        internal void Collect(List<Node> nodes)
        {
            nodes.Add(this);
            children.ForEach(child => child.Collect(nodes));
        }
    }

    public class SceneTree : Object
    {
        internal static SceneTree MainLoop;
        internal readonly List<Node> FreeQueue = new List<Node>();

        public Viewport Root { get; } = new Viewport() { Name = "root" };
        public Node CurrentScene { get; set; }

        public SceneTree()
        {
            MainLoop = this;
            Root.Enter(this);
        }

        /// <summary>
        /// The current scene leaves the tree, and an instance of the new one goes under Root and
        /// becomes current.
        /// </summary>
        public void ChangeSceneTo(PackedScene scene)
        {
            if (CurrentScene != null)
            {
                Root.RemoveChild(CurrentScene);
            }
            CurrentScene = scene.Instance<Node>();
            Root.AddChild(CurrentScene);
        }

        public void ChangeScene(string path) => ChangeSceneTo(GD.Load<PackedScene>(path));

        /// <summary>
        /// One frame over a snapshot of the tree: _Process on each node that is still in it, then
        /// the nodes queued by QueueFree leave their parents and are freed.
        /// </summary>
        public void Idle(float delta)
        {
            var nodes = new List<Node>();
            Root.Collect(nodes);
            foreach (var node in nodes)
            {
                if (node.GetTree() == this)
                {
                    node._Process(delta);
                }
            }
            var freed = FreeQueue.ToArray();
            FreeQueue.Clear();
            foreach (var node in freed)
            {
                node.GetParent()?.RemoveChild(node);
                var subtree = new List<Node>();
                node.Collect(subtree);
                subtree.ForEach(gone => gone.Freed = true);
            }
        }
    }
}
