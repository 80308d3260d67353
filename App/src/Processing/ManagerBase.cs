/*
 * Empty abstract base whose protected constructor allows only derived instances.
 */
namespace App.Processing
{
    abstract class ManagerBase
    {
        protected ManagerBase() { }
    }
}
