using System;

namespace App.Events
{
    public class NamedStatusEventArgs : StatusEventArgs
    {
        public NamedStatusEventArgs(Boolean isEnabled, String name, Int32 code)
            : base(isEnabled, code)
        {
            Name = name;
        }
        public String Name { get; private set; }
    }
}
