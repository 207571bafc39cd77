using System;
using System.Data;

namespace HondanaSan
{
    /// <summary>
    /// Event - ReleaseItem
    /// </summary>
    public class ReleaseItemEventArgs : EventArgs
    {
        private DataRow _row;
        private DateTime _publicationDateCheck;

        public DataRow Row
        {
            get
            {
                return _row;
            }
        }

        public ReleaseItemEventArgs(DataRow row, DateTime publicationDateCheck)
        {
            this._row = row;
            this._publicationDateCheck = publicationDateCheck;
        }
    }
}
