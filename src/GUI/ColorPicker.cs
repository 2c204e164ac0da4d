using System;

using System.Drawing;

using GTA;
namespace _wellaNex.GUI
{
    /// <summary>
    /// The game's car colours 0 to 133 as a grid of cells, 14 to a row; a click on a cell raises
    /// ColorChange with its colour, but only while Enabled.
    /// </summary>
    class ColorPicker : GUIControl
    {
        const int colorCount = 134;
        const int columns = 14;
        const float cellWidth = 0.02f;
        const float cellHeight = 0.03f;

        public ColorPicker(string name)
        {
            this.Name = name;
            bounds.Width = columns * cellWidth;
            bounds.Height = (colorCount + columns - 1) / columns * cellHeight;
        }

        bool enabled = true;
        public bool Enabled { get { return enabled; } set { enabled = value; } }

        public override void Draw(GTA.Graphics g)
        {
            for (int i = 0; i < colorCount; i++)
            {
                RectangleF cell = new RectangleF(bounds.X + i % columns * cellWidth, bounds.Y + i / columns * cellHeight, cellWidth, cellHeight);
                g.DrawRectangle(TuningMod.GetScaling(cell), new ColorIndex(i).ToColor());
            }
        }

        public override void PerformClick(PointF loc)
        {
            int index = (int)((loc.Y - bounds.Y) / cellHeight) * columns + (int)((loc.X - bounds.X) / cellWidth);
            if (!enabled || index >= colorCount) return;
            if (ColorChange != null)
                ColorChange(this, new ChangeColorEventArgs(new ColorIndex(index)));
        }
        public event ChangeColorDelegate ColorChange;
    }
}
