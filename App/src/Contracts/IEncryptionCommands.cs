using System;

namespace App.Contracts
{
    interface IEncryptionCommands
    {
        Boolean EncrypFile();
        Boolean DecryptFile();
        Boolean EncryptFolder();
        Boolean DecryptFolder();
    }
}
