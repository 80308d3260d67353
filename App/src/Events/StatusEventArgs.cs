using System;

namespace App.Events
{
    public class StatusEventArgs : EventArgs
    {
        public StatusEventArgs(Boolean isEnabled, Int32 code)
        {
            IsEnabled = isEnabled;
            Code = code;
        }
        public Boolean IsEnabled { get; private set; }
        public Int32 Code { get; private set; }
    }
}
