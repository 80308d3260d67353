namespace App.Resources
{
    static class AppConstants
    {
        //names the mutex that keeps the program to one instance
        public const string SOFTWARE_GUID = "5d0f2a3e-8c41-4b7a-9e26-f1c3b8a47d90";
    }
}
