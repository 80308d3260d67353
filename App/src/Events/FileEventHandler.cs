/*
 * Handler raised for each file, given the mode and that file's path.
 */
namespace App.Events
{
    public delegate void FileEventHandler(object sender, DetailedStatusEventArgs e);
}
