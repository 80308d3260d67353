/*
 * Handler for a finished run; FileProcessor passes an empty name on success.
 */
namespace App.Events
{
    public delegate void DoneEventHandler(object sender, NamedStatusEventArgs e);
}
