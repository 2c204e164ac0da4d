using System;

using GTA;
namespace _wellaNex.GUI
{
    /// <summary>
    /// Carries the colour chosen in a ColorPicker.
    /// </summary>
    public class ChangeColorEventArgs : EventArgs
    {
        public ChangeColorEventArgs(ColorIndex newColor)
        {
            this.newColor = newColor;
        }
        ColorIndex newColor;
        public ColorIndex NewColor { get { return newColor; } }
    }
}
