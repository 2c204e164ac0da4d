using System;

namespace _wellaNex.GUI
{
    /// <summary>
    /// One page of a GTabControl: a header text and the controls shown while it is active.
    /// </summary>
    class GTabPage
    {
        string text = "";
        public string Text { get { return text; } set { text = value; } }

        ControlCollection controls = new ControlCollection();
        public ControlCollection Controls { get { return controls; } }
    }
}
