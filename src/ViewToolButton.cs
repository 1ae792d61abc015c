/*
 * A ToolButton that stays hidden until it is checked or hovered. It registers itself with a
 * ViewTools controller and, when it has a menu, opens that menu under itself instead of clicking.
 * The static flags MenuOpened and MenuClosed are shared by all instances and by ViewTools. They
 * track menu state so that a click on the button that closes its menu does not reopen it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace mm {
    class ViewToolButton : ToolButton
    {
        public ViewToolButton()
        {
            this.Visible = false;
        }
        /// <summary>
        /// Going through the property setters removes the button from the controller's list and
        /// unhooks the menu's Closing handler.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            this.Controller = null;
            this.Menu = null;
            base.Dispose(disposing);
        }
        private ViewTools controller;
        public ViewTools Controller {
            get {
                return this.controller; 
            }
            // The button leaves the old controller before joining the new one. Reassigning the
            // same controller moves it to the end of that controller's list.
            set {
                if (this.controller != null)
                    this.controller.Remove(this);
                this.controller = value;
                if (this.controller != null)
                    this.controller.Add(this);
            }
        }
        private ContextMenuStrip menu;
        public ContextMenuStrip Menu { 
            get { 
                return this.menu; 
            } 
            set {
                if (this.menu != null)
                    this.menu.Closing -= this.Menu_Closing;
                this.menu = value;
                if (this.menu != null)
                    this.menu.Closing += this.Menu_Closing;
            } 
        }
        internal static bool MenuClosed;
        internal static bool MenuOpened;
        /// <summary>
        /// Shows the menu at the button's bottom-left corner. If the menu just closed with the
        /// mouse over the button, this click only clears MenuClosed, so a second click toggles the
        /// menu shut rather than reopening it.
        /// </summary>
        protected override void OnClick(EventArgs e)
        {
            if (this.menu != null)
            {
                if(!MenuClosed)
                {
                    ViewToolButton.MenuOpened = true;
                    this.menu.Show(this.PointToScreen(new Point(0, this.ClientRectangle.Height)));
                }
            }
            else base.OnClick(e);
            ViewToolButton.MenuClosed = false;
        }
        protected override void OnCheckedChanged(EventArgs e)
        {
            base.OnCheckedChanged(e);
            // A hovered button stays visible even when unchecked.
            this.Visible = this.Checked || this == ViewTools.hovered;
        }
        protected override void OnMouseLeave(EventArgs eventargs)
        {
            base.OnMouseLeave(eventargs);
            if (this == ViewTools.hovered)
            {
                // Stays visible after the mouse leaves while its menu is open.
                if(this.menu == null || !MenuOpened)
                {
                    this.Visible = this.Checked;
                    ViewTools.hovered = null;
                }
            }
        }
        private void Menu_Closing(object sender, ToolStripDropDownClosingEventArgs e)
        {
            // Clicking an item does not close the menu, so several items can be chosen in a row.
            if(e.CloseReason == ToolStripDropDownCloseReason.ItemClicked)
            {
                e.Cancel = true;
                return;
            }
            if(e.CloseReason != ToolStripDropDownCloseReason.ItemClicked)
                if (this.RectangleToScreen(this.ClientRectangle).Contains(Control.MousePosition))
                    ViewToolButton.MenuClosed = true;
            ViewToolButton.MenuOpened = false;
        }
    }
}
