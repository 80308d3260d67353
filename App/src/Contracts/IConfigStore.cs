namespace App.Contracts
{
    //settings that decide how processed files are named
    interface IConfigStore : IFileNameResolver
    {
    }
}
