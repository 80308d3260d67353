using System;

namespace App.Events
{
    public class DetailedStatusEventArgs : EventArgs
    {
        public DetailedStatusEventArgs(Boolean isEnabled, String detail)
        {
            IsEnabled = isEnabled;
            Detail = detail;
        }
        public Boolean IsEnabled { get; private set; }
        public String Detail { get; private set; }
    }
}
