/*
 * Event data naming which direction a process ran (IsEncrypt) and a free-text detail about it.
 */
using System;

namespace App.Events
{
    public class DetailedStatusEventArgs : EventArgs
    {
        public DetailedStatusEventArgs(Boolean isEncrypt, String detail)
        {
            IsEncrypt = isEncrypt;
            Detail = detail;
        }
        public Boolean IsEncrypt { get; private set; }
        public String Detail { get; private set; }
    }
}
