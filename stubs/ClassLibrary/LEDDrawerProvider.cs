// Stands in for the label designer engine's font drawer registry: instead of the scale's bitmap
// (LED) fonts it keeps one GDI+ font per FontOption, 8 pixels high for option 0 and 2 pixels more
// for each option after it.
using System.Drawing;
using VELLAVO.Class;

namespace ClassLibrary
{
    public static class LEDDrawerProvider
    {
        private static Font[] fonts = null;

        public static void Initialize()
        {
            if (fonts != null) return;
            Font[] list = new Font[20];
            for (int i = 0; i < list.Length; i++)
            {
                list[i] = new Font(FontFamily.GenericMonospace, 8 + 2 * i, GraphicsUnit.Pixel);
            }
            fonts = list;
        }
        public static Font GetFont(FontOption mode)
        {
            Initialize();
            return fonts[(int)mode];
        }
    }
}
