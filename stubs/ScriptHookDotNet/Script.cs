// Plain stand-in for the game and its .NET ScriptHook: the script base class, its events and the
// drawing surface that the host hands to each frame.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace GTA
{
    public delegate void KeyEventHandler(object sender, KeyEventArgs e);
    public delegate void GraphicsEventHandler(object sender, GraphicsEventArgs e);

    public class KeyEventArgs : EventArgs
    {
        Keys key;
        public KeyEventArgs(Keys key) { this.key = key; }
        public Keys Key { get { return key; } }
    }

    public class GraphicsEventArgs : EventArgs
    {
        Graphics graphics;
        public GraphicsEventArgs(Graphics graphics) { this.graphics = graphics; }
        public Graphics Graphics { get { return graphics; } }
    }

    /// <summary>
    /// Draws in pixels on the System.Drawing.Graphics that the host paints with.
    /// </summary>
    public class Graphics
    {
        System.Drawing.Graphics target;
        Font font = new Font(FontFamily.GenericSansSerif, 11f);
        public Graphics(System.Drawing.Graphics target) { this.target = target; }

        public void DrawRectangle(RectangleF rect, Color color)
        {
            using (SolidBrush brush = new SolidBrush(color))
                target.FillRectangle(brush, rect);
        }

        public void DrawText(string text, float x, float y, Color color)
        {
            using (SolidBrush brush = new SolidBrush(color))
                target.DrawString(text, font, brush, x, y);
        }
    }

    /// <summary>
    /// Base class of every script; the host creates each subclass and raises its events.
    /// </summary>
    public abstract class Script
    {
        public Player Player { get { return Game.LocalPlayer; } }
        public event KeyEventHandler KeyDown;
        public event KeyEventHandler KeyUp;
        public event GraphicsEventHandler PerFrameDrawing;

        public void RaiseKeyDown(Keys key)
        {
            if (KeyDown != null) KeyDown(this, new KeyEventArgs(key));
        }

        public void RaiseKeyUp(Keys key)
        {
            if (KeyUp != null) KeyUp(this, new KeyEventArgs(key));
        }

        public void RaisePerFrameDrawing(Graphics g)
        {
            if (PerFrameDrawing != null) PerFrameDrawing(this, new GraphicsEventArgs(g));
        }
    }
}
