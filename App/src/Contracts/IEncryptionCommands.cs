/*
 * Commands that encrypt or decrypt either a single file or a whole folder.
 */
using System;

namespace App.Contracts
{
    interface IEncryptionCommands
    {
        Boolean EncryptFile();
        Boolean DecryptFile();
        Boolean EncryptFolder();
        Boolean DecryptFolder();
    }
}
