/*
 * Shows text in a label positioned 32 pixels right of and 64 pixels above a character's global
 * position, on canvas layer 1. It removes itself when its autostarting 10-second timer fires.
 */
using Godot;

public class SpeechBubble : CanvasLayer
{
    private readonly Control control;
    private readonly NinePatchRect bubbleTexture;
    private readonly Label text;

    public SpeechBubble(string text, Character character)
    {
        this.Visible = false;
        this.Layer = 1;
        this.control = new Control()
        {
            RectGlobalPosition = new Vector2(character.GlobalPosition.x + 32, character.GlobalPosition.y - 64),
        };
        this.bubbleTexture = new NinePatchRect();
        this.text = new Label()
        {
            Text = text,
        };
        control.AddChild(this.bubbleTexture);
        control.AddChild(this.text);
        this.AddChild(control);
        this.Visible = true;
        var timer = new Timer()
        {
            Autostart = true,
            WaitTime = 10f
        };
        timer.Connect("timeout", this, nameof(FadeOut));
        this.AddChild(timer);
    }

    public void FadeOut()
    {
        this.Visible = false;
        // FadeOut assumes the bubble is still attached; calling GetParent with no parent would
        // return null and fail here.
        this.GetParent().RemoveChild(this);
        this.QueueFree();
    }
}
