/*
 * Event data telling whether an operation encrypted or decrypted, with an Int32 count.
 */
using System;

namespace App.Events
{
    public class StatusEventArgs : EventArgs
    {
        public StatusEventArgs(Boolean isEncrypt, Int32 count)
        {
            IsEncrypt = isEncrypt;
            Count = count;
        }
        public Boolean IsEncrypt { get; private set; }
        public Int32 Count { get; private set; }
    }
}
