/*
 * Abstract base for command handlers bound to one MasterForm. Subclasses must implement MenuUpdate
 * and may override the empty change notifications for document, layout, layer, style and
 * selection.
 */
using System;

namespace mm
{
    /// <summary>
    /// Base class for command processing.
    /// </summary>
    internal abstract class Commands
    {
        // Komentojonon osoitin
        public delegate void Command(String parameter, MasterForm master);

        private MasterForm master;

        public Commands(MasterForm master)
        {
            this.master = master;
        }

        public MasterForm Master { get { return master; } }

        /// <summary>
        /// Each notification does nothing here, so a subclass overrides only those it reacts to.
        /// </summary>
        public virtual void DocumentChanged() { }
        public virtual void LayoutChanged() { }
        public virtual void LayerChanged() { }
        public virtual void StyleChanged() { }
        public virtual void SelectionChanged() {  }

        public abstract void MenuUpdate();
    }
}
