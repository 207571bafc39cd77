/*
 * Event data that hands a CartBookItems instance to its handlers.
 */
using System;

namespace HondanaSan
{
    public class AddCartEventArgs : EventArgs
    {
        public CartBookItems Cart;
    }
}
