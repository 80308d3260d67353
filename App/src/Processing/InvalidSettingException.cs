/*
 * An ArgumentException whose ParamName is the setting that was found invalid.
 */
using System;

namespace App.Processing
{
    class InvalidSettingException : ArgumentException
    {
        public InvalidSettingException(String message, String settingName)
            : base(message, settingName) { }
    }
}
