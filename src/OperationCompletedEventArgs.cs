/*
 * Event data carrying the IAsyncResult of a finished asynchronous operation; handlers can read or
 * replace it.
 */
using System;

namespace Puzzlez
{
    class OperationCompletedEventArgs : EventArgs
    {
        IAsyncResult asyncResult;

        public IAsyncResult AsyncResult
        {
            get { return asyncResult; }
            set { asyncResult = value; }
        }

        public OperationCompletedEventArgs(IAsyncResult asyncResult)
        {
            this.asyncResult = asyncResult;
        }
    }
}
