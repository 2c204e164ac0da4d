/*
 * A clickable, rectangular GUI button that can also act as a toggle. Its position and size are
 * screen fractions held in the inherited bounds. They are converted to pixels through TuningMod's
 * static resolution scaling only when the button is drawn. Clicking a disabled button does
 * nothing. When CheckOnClick is set, a click flips Checked before Click is raised, so handlers
 * read the new state.
 */
using System;

using System.Drawing;

using GTA;
namespace _wellaNex.GUI
{
    class GButton : GUIControl
    {
        public GButton(string name)
        {
            this.Name = name;
        }
        Color backColor = Color.FromArgb(128, 0, 0, 0);
        Color foreColor = Color.White;
        public Color BackColor { get { return backColor; } set { backColor = value; } }
        public Color ForeColor { get { return foreColor; } set { foreColor = value; } }
        /// <summary>
        /// These values are fractions of the screen, so on a 1280x720 resolution a Left of 0.05 is
        /// drawn at 64 px.
        /// </summary>
        public float Top { get { return bounds.Y; } set { bounds.Y = value; } }
        public float Left { get { return bounds.X; } set { bounds.X = value; } }
        public float Width { get { return bounds.Width; } set { bounds.Width = value; } }
        public float Height { get { return bounds.Height; } set { bounds.Height = value; } }

        Color checkColor = Color.FromArgb(128, Color.Gold);
        public Color CheckColor { get { return checkColor; } set { checkColor = value; } }

        object tag;
        public object Tag { get { return tag; } set { tag = value; } }

        /// <summary>
        /// Unboxes or casts the stored tag. The requested type must match what was stored, for
        /// example int for the body-part numbers, or an InvalidCastException is thrown.
        /// </summary>
        public T GetTag<T>()
        {
            return (T)tag;
        }

        string text = "";
        public string Text { get { return text; } set { text = value; } }

        /// <summary>
        /// A checked button fills with checkColor in place of backColor. The text is drawn from the
        /// button's top-left corner and turns gray while the button is disabled.
        /// </summary>
        public override void Draw(GTA.Graphics g)
        {
            if (_checked)
                g.DrawRectangle(TuningMod.GetScaling(bounds), checkColor);
            else
                g.DrawRectangle(TuningMod.GetScaling(bounds), backColor);


            g.DrawText(text, TuningMod.GetXScaling(bounds.X), TuningMod.GetYScaling(bounds.Y), enabled ? foreColor : Color.Gray);
        }
        bool enabled = true;
        public bool Enabled { get { return enabled; } set { enabled = value; } }

        bool _checked;
        public bool Checked { get { return _checked; } set { _checked = value; } }


        bool checkOnClick;
        public bool CheckOnClick { get { return checkOnClick; } set { checkOnClick = value; } }

        /// <summary>
        /// The click location is not used; any click routed here counts as a hit.
        /// </summary>
        public override void PerformClick(PointF loc)
        {
            if (!enabled) return;
            if (checkOnClick)
                _checked = !_checked;
            if (Click != null)
                Click(this, EventArgs.Empty);
        }
        public event EventHandler Click;
    }
}
