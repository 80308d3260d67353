/*
 * Extends StatusEventArgs with a name string for events that concern one named item.
 */
using System;

namespace App.Events
{
    public class NamedStatusEventArgs : StatusEventArgs
    {
        public NamedStatusEventArgs(Boolean isEncrypt, String name, Int32 count)
            : base(isEncrypt, count)
        {
            Name = name;
        }
        public String Name { get; private set; }
    }
}
