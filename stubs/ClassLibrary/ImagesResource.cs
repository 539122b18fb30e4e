// Stands in for the label designer engine's image resources: cancel16b, the close box drawn on
// each tab, is a blank 16x16 placeholder (the art is missing).
using System.Drawing;

namespace ClassLibrary.Class
{
    public static class ImagesResource
    {
        public static Bitmap cancel16b
        {
            get { return new Bitmap(16, 16); }
        }
    }
}
