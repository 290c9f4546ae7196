/*
 * Carries the selected item's text and its data row to selection event handlers; both start as
 * null and are set freely by whoever raises the event.
 */
using System;
using System.Data;

namespace Zalvanix.ZMC.Client
{
    public class SelectionEventArgs : EventArgs
    {
        private String selectedItem = null;
        private DataRow selectedRow = null;
        
        #region : Properties

        public DataRow SelectedRow
        {
            get { return this.selectedRow; }
            set { this.selectedRow = value; }
        }

        public String SelectedItem
        {
            get { return this.selectedItem; }
            set { this.selectedItem = value; }
        }

        #endregion
    }
}
