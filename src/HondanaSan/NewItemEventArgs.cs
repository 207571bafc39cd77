/*
 * Carries the name of a changed item and its DataRow for the NewItem event that
 * SearchManager.OnNewItem raises; both are fixed at construction.
 */
using System;
using System.Data;

namespace HondanaSan
{
    /// <summary>
    /// Event - NewItem
    /// </summary>
    public class NewItemEventArgs : EventArgs
    {
        private string _name;
        private DataRow _row;

        public string Name
        {
            get
            {
                return _name;
            }
        }

        public DataRow Row
        {
            get
            {
                return _row;
            }
        }

        public NewItemEventArgs(string name, DataRow row)
        {
            this._name = name;
            this._row = row;
        }
    }
}
