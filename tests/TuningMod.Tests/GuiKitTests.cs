/*
 * Checks two GUI controls without the game or a window. A ControlCollection refuses a second
 * control with a name it already holds, finds controls by name and raises one event per add and
 * per remove. A GButton with CheckOnClick flips Checked before its Click handlers run and ignores
 * clicks while disabled.
 */
using System;
using System.Drawing;

using _wellaNex.GUI;
using Xunit;

namespace _wellaNex.Tests
{
    public class GuiKitTests
    {
        [Fact]
        public void ControlCollectionKeepsNamesUniqueAndRaisesItsEvents()
        {
            ControlCollection controls = new ControlCollection();
            int added = 0, removed = 0;
            controls.ControlAdded += delegate { added++; };
            controls.ControlRemoved += delegate { removed++; };
            GButton ok = new GButton("ok");
            controls.Add(ok);
            // The failed duplicate add must not raise ControlAdded, or added would end at 2 and
            // the final check would fail.
            Assert.Throws<Exception>(() => controls.Add(new GButton("ok")));
            Assert.Same(ok, controls["ok"]);
            Assert.Throws<ArgumentOutOfRangeException>(() => controls["cancel"]);
            controls.Remove("ok");
            Assert.Equal(new int[] { 1, 1, 0 }, new int[] { added, removed, controls.Count });
        }

        [Fact]
        public void GButtonFlipsCheckedBeforeClickAndIgnoresClicksWhenDisabled()
        {
            GButton button = new GButton("button");
            button.CheckOnClick = true;
            int clicks = 0;
            // Asserting inside the handler proves Checked was already true when Click ran; the
            // unchanged Checked afterwards shows the disabled click flipped nothing.
            button.Click += delegate { Assert.True(button.Checked); clicks++; };
            button.PerformClick(PointF.Empty);
            button.Enabled = false;
            button.PerformClick(PointF.Empty);
            Assert.Equal(1, clicks);
            Assert.True(button.Checked);
        }
    }
}
