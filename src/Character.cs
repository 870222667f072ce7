/*
 * Builds one masked suspect as a Godot kinematic body, layering randomly chosen base, clothes,
 * hair and tinted mask sprites over a circular collision shape. The constructor draws the gender
 * index before any sprite is made, because every sprite factory indexes its texture table with it.
 * Interrogate fills a template chosen by revealInfo with a value from Revelation, which reads the
 * true facts from the game's Murderer. That Murderer must therefore exist before anyone is
 * questioned. Accuse replaces the running scene, and subclasses override both Revelation and
 * Accuse.
 */
using System;
using Godot;

public class Character : KinematicBody2D
{
    /// <summary>
    /// Loaded on first use, so the scene is only read the first time an innocent character is
    /// accused.
    /// </summary>
    private static readonly Lazy<PackedScene> accusedInnocentScene = new Lazy<PackedScene>(() => GD.Load<PackedScene>("res://AccusedInnocent.tscn"));

    private static readonly string[] maskTextures = new string[]
    {
        "res://sprites/mask1.png",
        "res://sprites/mask2.png",
        "res://sprites/mask3.png",
        "res://sprites/mask4.png",
        "res://sprites/mask5.png",
        "res://sprites/mask6.png",
        "res://sprites/mask7.png"
    };
    private static readonly string[] baseTextures = new string[]
    {
        "res://sprites/femme-base.png",
        "res://sprites/homme-base.png",
    };
    /// <summary>
    /// The outer index is the same gender index used for baseTextures; each inner array holds the
    /// choices for that body.
    /// </summary>
    private static readonly string[][] clothesTextures = new string[][] {
        new []
        {
            "res://sprites/femme-clothes-1.png",
            "res://sprites/femme-clothes-2.png",
        },
        new string[]
        {
            "res://sprites/homme-clothes-1.png",
            "res://sprites/homme-clothes-2.png",
        },
    };
    private static readonly string[][] hairTextures = new string[][] {
        new string[]
        {
            "res://sprites/femme-hair-1.png",
            "res://sprites/femme-hair-2.png",
            "res://sprites/femme-hair-3.png",
        },
        new string[]
        {
            "res://sprites/homme-hair-1.png",
            "res://sprites/homme-hair-2.png",
            "res://sprites/homme-hair-3.png",
        }
    };


    protected readonly RevealInfo revealInfo;
    private readonly GameWindow game;
    /// <summary>
    /// Name is what MaskColor exposes and what the colour clue prints; Color only tints the mask
    /// sprite.
    /// </summary>
    private readonly (string Name, Color Color) maskColor;
    /// <summary>
    /// Drawn once at construction, so a character without a clue repeats the same line every time
    /// it is questioned.
    /// </summary>
    private string RedHerring;

    public CharacterData CharacterData { get; }
    public string MaskColor => maskColor.Name;

    /// <summary>
    /// Selects the row in baseTextures, clothesTextures and hairTextures, and also shifts the mask
    /// sprite vertically.
    /// </summary>
    int gender = 0;
    public Character(string name, RevealInfo revealInfo, (string, Color) maskColor, GameWindow game)
    {
        Name = name;
        // Rangei includes both bounds, so with two base textures this yields 0 or 1.
        gender = GDRandom.Rangei(0, baseTextures.Length - 1);
        CharacterData = new CharacterData();
        // Child order sets draw order: the base body first, then clothes, hair and finally the
        // mask on top.
        AddChild(CreateSprite());
        AddChild(CreateCollisionShape());
        AddChild(CreateClothesSprite());
        AddChild(CreateHairSprite());
        // Uses the constructor parameter, because the maskColor field has not been assigned yet at
        // this point.
        AddChild(CreateMaskSprite(maskColor.Item2));
        this.revealInfo = revealInfo;
        this.maskColor = maskColor;
        this.game = game;
        this.RedHerring = GDRandom.From(Constants.RedHerrings);
    }

    protected string InterrogatePhrase()
    {
        switch (revealInfo)
        {
            case RevealInfo.None:
                // A red herring has no {0} item, so the empty Revelation string passed by
                // Interrogate is simply ignored.
                return RedHerring;
            case RevealInfo.Weapon:
                return "The murderer used a {0}.";
            case RevealInfo.Room:
                return "The murder was committed in the {0}.";
            case RevealInfo.MaskColor:
                return "The murderer is wearing a {0} mask.";
            default:
                throw new NotImplementedException();
        }
    }

    protected virtual string Revelation()
    {
        switch (revealInfo)
        {
            case RevealInfo.None:
                return string.Empty;
            case RevealInfo.Weapon:
                // Reads the real murder facts through game.Murderer, which GameWindow._Ready
                // creates before any character is placed in a room.
                return game.Murderer.MurderWeapon.ToString().ToLowerInvariant();
            case RevealInfo.Room:
                return game.Murderer.MurderRoom.RoomName.ToLowerInvariant();
            case RevealInfo.MaskColor:
                return game.Murderer.MaskColor.ToLowerInvariant();
            default:
                throw new NotImplementedException();
        }
    }

    public string Interrogate()
    {
        // For example, a Room clue with a murder room named Study gives "The murder was committed
        // in the study."
        return string.Format(InterrogatePhrase(), Revelation());
    }

    public virtual void Accuse()
    {
        GetTree().ChangeSceneTo(accusedInnocentScene.Value);
    }

    private Sprite CreateMaskSprite(Color maskColor) => new Sprite()
    {
        Texture = ResourceLoader.Load<Texture>(GDRandom.From(maskTextures)),
        Position = new Vector2(-1, -16 - (gender * 2)),
        Modulate = maskColor
    };

    /// <summary>
    /// A circle of radius 15 centred 16 pixels below the body's origin.
    /// </summary>
    private CollisionShape2D CreateCollisionShape() => new CollisionShape2D()
    {
        Position = new Vector2(0, 16),
        Shape = new CircleShape2D()
        {
            Radius = 15
        },
    };

    private Sprite CreateSprite() => new Sprite()
    {
        Texture = ResourceLoader.Load<Texture>(baseTextures[gender]),
    };

    private Sprite CreateClothesSprite() => new Sprite()
    {
        Texture = ResourceLoader.Load<Texture>(GDRandom.From(clothesTextures[gender])),
    };

    private Sprite CreateHairSprite() => new Sprite()
    {
        Texture = ResourceLoader.Load<Texture>(GDRandom.From(hairTextures[gender])),
    };


    // Called when the node enters the scene tree for the first time.
    public override void _Ready()
    {
    }
}
