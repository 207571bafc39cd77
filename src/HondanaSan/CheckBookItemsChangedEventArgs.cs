/*
 * Carries one change to a book row for the CheckBookItemsChanged event that
 * SearchManager.OnCheckBookItemsChanged raises: which element changed, the DataRow it belongs to,
 * and the old and new values. Each value is set once in the constructor and only read afterwards.
 */
using System;
using System.Data;

namespace HondanaSan
{
    /// <summary>
    /// Event - CheckBookItemsChanged
    /// </summary>
    public class CheckBookItemsChangedEventArgs : EventArgs
    {
        private BookItemElementName _name;
        private DataRow _row;
        private object _oldValue;
        private object _newValue;

        public BookItemElementName Name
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

        public object OldValue
        {
            get
            {
                return _oldValue;
            }
        }

        public object NewValue
        {
            get
            {
                return _newValue;
            }
        }

        /// <summary>
        /// Each argument is stored as given with no check, so any of them may be null.
        /// </summary>
        public CheckBookItemsChangedEventArgs(BookItemElementName name, DataRow row, object oldValue, object newValue)
        {
            this._name = name;
            this._row = row;
            this._oldValue = oldValue;
            this._newValue = newValue;
        }
    }
}
