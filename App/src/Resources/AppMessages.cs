/*
 * Fixed English texts for the program's messages and dialog titles. The tests match some of them
 * as given, so changing a text changes what they expect.
 */
namespace App.Resources
{
    static class AppMessages
    {
        public const string AppIsRunning = "The application is already running.";
        /// <summary>
        /// These three prefixes end in ": " so that error details can be appended directly after
        /// them.
        /// </summary>
        public const string ApplicationError = "Application error: ";
        public const string EncryptionError = "Encryption error: ";
        public const string DecryptionError = "Decryption error: ";
        public const string FileDoesntExists = "The file doesn't exist.";
        public const string EncryptFileDialog = "Select a file to encrypt";
        public const string DecryptFileDialog = "Select a file to decrypt";
        public const string EncryptFolderDialog = "Select a folder to encrypt";
        public const string DecryptFolderDialog = "Select a folder to decrypt";
        public const string ThereIsNoDataForProcessing = "There is no data for processing.";
        public const string OperationIsNotSupported = "The operation is not supported.";
    }
}
