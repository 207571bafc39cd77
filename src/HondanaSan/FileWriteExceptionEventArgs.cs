/*
 * Carries the exception from a failed file write to handlers, which can clear the inherited Cancel
 * flag to ask for another attempt.
 */
using System;
using System.ComponentModel;

namespace HondanaSan
{
    /// <summary>
    /// Event - FileWriteException
    /// Cancel は既定で true(書き込みを諦める)です｡false にすると再度書き込みます｡
    /// </summary>
    public class FileWriteExceptionEventArgs : CancelEventArgs
    {
        /// <summary>
        /// Set only by the constructor; Err exposes it read-only.
        /// </summary>
        private Exception _err;

        public Exception Err
        {
            get
            {
                return _err;
            }
        }

        public FileWriteExceptionEventArgs(Exception err)
            : base(true)
        {
            this._err = err;
        }
    }
}
