/*
 * Handler for the start of a run, given the mode and the file count.
 */
namespace App.Events
{
    public delegate void StartEventHandler(object sender, StatusEventArgs e);
}
