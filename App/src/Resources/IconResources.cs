using System.Drawing;

namespace App.Resources
{
    static class IconResources
    {
        //blank placeholder: the program's own icon art is not available
        public static Icon FolderProtect128
        {
            get
            {
                using (Bitmap blank = new Bitmap(128, 128))
                    return Icon.FromHandle(blank.GetHicon());
            }
        }
    }
}
