using System;
using System.Collections.Generic;

using System.Drawing;

namespace _wellaNex.GUI
{
    /// <summary>
    /// Covers the whole screen, since pages place their controls from the top-left corner. The page
    /// headers stand in a column at the right edge; only the active page's controls draw and take clicks.
    /// </summary>
    class GTabControl : GUIControl
    {
        public GTabControl(string name)
        {
            this.Name = name;
            bounds = new RectangleF(0f, 0f, 1f, 1f);
        }

        List<GTabPage> pages = new List<GTabPage>();
        public List<GTabPage> Pages { get { return pages; } }

        int activePageIndex;
        public int ActivePageIndex { get { return activePageIndex; } set { activePageIndex = value; } }

        /// <summary>
        /// The header of page i, drawn as a GButton that is checked while the page is active.
        /// </summary>
        GButton GetHeader(int i)
        {
            GButton header = new GButton("header" + i);
            header.Left = 0.8f;
            header.Top = i * header.Height;
            header.Text = pages[i].Text;
            header.Checked = i == activePageIndex;
            return header;
        }

        public override void Draw(GTA.Graphics g)
        {
            for (int i = 0; i < pages.Count; i++)
                GetHeader(i).Draw(g);
            foreach (GUIControl c in pages[activePageIndex].Controls)
                c.Draw(g);
        }

        public override void PerformClick(PointF loc)
        {
            for (int i = 0; i < pages.Count; i++)
            {
                if (GetHeader(i).Bounds.Contains(loc))
                {
                    activePageIndex = i;
                    return;
                }
            }
            foreach (GUIControl c in pages[activePageIndex].Controls)
            {
                if (c.Bounds.Contains(loc))
                    c.PerformClick(loc);
            }
        }
    }
}
