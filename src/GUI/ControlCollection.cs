/*
 * A named list of GUI controls, built on CollectionBase, where each name may appear only once
 * through Add. Controls can be looked up by position or by name; name lookups use a linear scan
 * with an exact, case-sensitive comparison. Adding raises ControlAdded. Every removal path (Remove
 * by control, Remove by name, RemoveAt) runs through OnRemove, so ControlRemoved fires for each of
 * them.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace _wellaNex.GUI
{
    public class ControlCollection : CollectionBase
    {
        public ControlCollection() : base() { }
        /// <summary>
        /// A duplicate name throws before anything is stored, so ControlAdded fires only for
        /// controls that were actually added.
        /// </summary>
        public void Add(GUIControl control)
        {
            if (!ControlExists(control.Name))
            {
                this.List.Add(control);
                OnControlAdded();
            }
            else
                throw new Exception("Control with same name already exists");
        }

        public void Remove(GUIControl control)
        {
            this.List.Remove(control);
        }
        /// <summary>
        /// If no control has this name, GetIndexFromName returns -1 and RemoveAt throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public void Remove(string name)
        {
            this.RemoveAt(GetIndexFromName(name));
        }
        public GUIControl this[int index]
        {
            get { return (GUIControl)this.List[index]; }
            set { this.List[index] = value; }
        }
        /// <summary>
        /// Assigning through this indexer replaces the control in place without checking names, so
        /// the replacement's name is not checked for duplicates.
        /// </summary>
        public GUIControl this[string name]
        {
            get { return (GUIControl)this.List[GetIndexFromName(name)]; }
            set { this.List[GetIndexFromName(name)] = value; }
        }
        public bool ControlExists(string name)
        {
            foreach (GUIControl i in this.List)
            {
                if (i.Name == name) return true;
            }
            return false;
        }

        /// <summary>
        /// Returns the first matching position, or -1 when no control matches.
        /// </summary>
        private int GetIndexFromName(string name)
        {
            for (int i = 0; i < this.Count; i++)
            {
                if ((this.List[i] as GUIControl).Name == name) return i;
            }
            return -1;
        }

        private void OnControlAdded()
        {
            if (ControlAdded != null)
                ControlAdded(this, EventArgs.Empty);
        }
        public event EventHandler ControlAdded;

        /// <summary>
        /// Runs the base hook first, then notifies listeners.
        /// </summary>
        protected override void OnRemove(int index, object value)
        {
            base.OnRemove(index, value);
            if (ControlRemoved != null)
                ControlRemoved(this, EventArgs.Empty);
        }
        public event EventHandler ControlRemoved;
    }
}
