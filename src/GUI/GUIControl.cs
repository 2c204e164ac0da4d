using System;

using System.Drawing;

namespace _wellaNex.GUI
{
    /// <summary>
    /// Base of every control. Bounds are screen fractions from 0 to 1; a new control sits at the
    /// top-left corner, 0.2 wide and 0.03 high.
    /// </summary>
    public abstract class GUIControl
    {
        string name;
        public string Name { get { return name; } set { name = value; } }

        protected RectangleF bounds = new RectangleF(0f, 0f, 0.2f, 0.03f);
        public RectangleF Bounds { get { return bounds; } }

        public abstract void Draw(GTA.Graphics g);
        public abstract void PerformClick(PointF loc);
    }
}
