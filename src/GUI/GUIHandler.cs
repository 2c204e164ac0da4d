using System;

using System.Drawing;
using System.Windows.Forms;

namespace _wellaNex.GUI
{
    /// <summary>
    /// Top of the GUI: draws its controls in order and hands a mouse click to those under the cursor.
    /// </summary>
    class GUIHandler
    {
        ControlCollection controls = new ControlCollection();
        public ControlCollection Controls { get { return controls; } }

        public void Draw(GTA.Graphics g)
        {
            foreach (GUIControl c in controls)
                c.Draw(g);
        }

        /// <summary>
        /// The cursor is in screen pixels; it is turned into screen fractions with TuningMod.Resolution.
        /// </summary>
        public void PerformClick()
        {
            Point cursor = Cursor.Position;
            PointF loc = new PointF((float)cursor.X / TuningMod.Resolution.Width, (float)cursor.Y / TuningMod.Resolution.Height);
            foreach (GUIControl c in controls)
            {
                if (c.Bounds.Contains(loc))
                    c.PerformClick(loc);
            }
        }
    }
}
