namespace App.Processing
{
    abstract class UpdaterBase
    {
        protected UpdaterBase() { }
    }
}
