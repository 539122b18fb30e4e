/*
 * Describes one element that can be placed on a label: an id, type, caption, numeric value, size
 * limits, visibility and format options, most of them set once through the constructor. Setting
 * Imagefile to an existing file loads the picture. For label modes below 7 it first reduces the
 * picture to one bit per pixel with ConvertTo24bppTo1bpp, saves that copy in the temp folder and
 * points Imagefile at the copy. Width and Height then follow the loaded bitmap. ElementItems
 * builds these objects and reads Id, Caption and Visible to make its toolbar.
 */
using System;
using System.Drawing;
using ClassLibrary;
using System.Windows.Forms;

namespace VELLAVO.Class
{
    /// <summary>
    /// ListBindable(false) tells WinForms data binding not to offer this type as a list.
    /// </summary>
    [System.ComponentModel.ListBindable(false)]
    public class ElementItem
    {
        private int type = 0;
        private int propertyid = 0;
        private LabelDataOption labeloption = LabelDataOption.ldoNULL;//标签选项
        private string caption = "";//标题
        private int elvalue = 0;
        /// <summary>
        /// Width and height have no public setter; they change only through the constructor or when
        /// Imagefile loads a picture.
        /// </summary>
        private int width = 0;//宽度
        private int height = 0;//高度
        private bool multinomial = true;//可多次使用
        /// <summary>
        /// Id is the key IndexOfItem searches for and the Tag that ElementItems puts on each
        /// toolbar button.
        /// </summary>
        private int id = 0;
        private string imagefile = "";
        /// <summary>
        /// The bitmap is held here: the Imagefile setter disposes the previous one before loading a
        /// new one.
        /// </summary>
        private Bitmap  imagemap = null;
        /// <summary>
        /// Items whose visible is false are skipped when ElementItems builds its toolbar.
        /// </summary>
        private bool visible=true ;
        private int maxwidth = 0;
        private int maxheight = 0;
        private int minwidth = 0;
        private int minheight = 0;
        private string displayname = "";//新显示名称
        private bool islabelcorneritemuse=true ;
        private bool printunit = false;//打印单位长度选项
        private TimeFormatOption timeformat = TimeFormatOption.NULL;//时间格式选项
        private DateFormatOption dateformat = DateFormatOption.NULL;//日期格式选项
        private EddyOption eddy=EddyOption .eo0;//渐变方式选项

        public bool PrintUnit { get { return printunit; } set { printunit = value; } }
        public TimeFormatOption TimeFormat { get { return timeformat; } set { timeformat = value; } }
        public DateFormatOption DateFormat { get { return dateformat; } set { dateformat = value; } }
        public EddyOption Eddy { get { return eddy; } set { eddy = value; } }
        public PropertyPeriods Visibles = null;//可见选项
        public int Width { get { return width; } }
        public int Height { get { return height; } }
        public string DisplayName { get { return displayname; } }
        public bool IslabelcorneritemUse { get { return islabelcorneritemuse; } set { islabelcorneritemuse = value; } }
        
        public int MaxWidth { get { return maxwidth; }set{maxwidth =value ;} }
        public int MaxHeight { get { return maxheight; }set{maxheight =value ;} }
        public int MinWidth { get { return minwidth; }set{minwidth =value ;} }
        public int MinHeight { get { return minheight; }set{minheight=value;} }
        public bool Visible { get { return visible; } }
        public LabelDataOption  LabelOption{ get { return labeloption ; } }
        public int Id { get { return id; } }
        public bool Multinomial { get { return multinomial; } }
        public int Type { get { return type; } }
        public string Caption { get { return caption; } set { caption = value; } }
        public int PropertyId { get { return propertyid; } set { propertyid = value; } }
    
        public int Value { get { return elvalue; } }
        public Bitmap Imagemap { get { return imagemap; } }
        /// <summary>
        /// If the path does not exist, only the stored string changes; the old bitmap, width and
        /// height stay as they were.
        /// </summary>
        public string Imagefile { get { return imagefile; } set {
            imagefile = value;
            if (System.IO.File.Exists (imagefile ))
            {
                if (imagemap != null) imagemap.Dispose();
                // Below mode 7 the picture is kept as a one-bit copy named after the current time
                // to the millisecond, and that temp path replaces the value just set, so reading
                // Imagefile afterwards gives the copy's path.
                if (Pub.labelmodeIndex < 7)
                {
                    Bitmap bmp = new Bitmap(imagefile);
                    imagemap = ConvertTo24bppTo1bpp(bmp);
                    // The loaded original is disposed once converted; only the 1bpp bitmap is
                    // kept.
                    bmp.Dispose();
                    imagefile = System.IO.Path.Combine(Application.StartupPath, "temp", DateTime.Now.ToString("yyyyMMddHHmmssfff") + "_1bit.bmp");
                    imagemap.Save(imagefile);
                }
                else
                {
                    imagemap = new Bitmap(imagefile);
                }
                width = imagemap.Width;
                height = imagemap.Height;
            }
        
        } }
        /// <summary>
        /// The parameter order differs from ElementItems.Add, which takes Viss before mul, w and h;
        /// n becomes Id and mode becomes Type.
        /// </summary>
        public ElementItem(   int n, int mode,int ptyid, string cap, string display, int value, int w, int h,bool mul, LabelDataOption ldop,bool b,PropertyPeriods Viss)
        {
            type = mode;
            propertyid = ptyid;
            caption = cap;
            elvalue = value;
            width = w;
            height = h;
            multinomial = mul;
            id = n;
            labeloption = ldop;
            visible = b;
            displayname = display;
            Visibles = Viss;
             
        }

        /// <summary>
        /// Packs a 24-bit image into 1 bit per pixel, most significant bit first; a set bit marks a
        /// light pixel (index 1 of the default palette, white), as Pub.ConvertTo24bppTo1bpp does.
        /// </summary>
        public unsafe Bitmap ConvertTo24bppTo1bpp(Bitmap SrcImg)
        {
            byte* ps, pd;
            int w, h;
            int i, j;
            int bit;
            byte data = 0;
            int step, step1;

            Bitmap DesImg = new Bitmap(SrcImg.Width, SrcImg.Height, System.Drawing.Imaging.PixelFormat.Format1bppIndexed);
            System.Drawing.Imaging.BitmapData bmData = new System.Drawing.Imaging.BitmapData();
            // Locking the source as Format24bppRgb makes GDI+ present its pixels as three bytes
            // each whatever the stored format, which is why ps always advances by 3.
            SrcImg.LockBits(new Rectangle(0, 0, SrcImg.Width, SrcImg.Height), System.Drawing.Imaging.ImageLockMode.ReadOnly, System.Drawing.Imaging.PixelFormat.Format24bppRgb, bmData);
            System.Drawing.Imaging.BitmapData dmData = new System.Drawing.Imaging.BitmapData();
            DesImg.LockBits(new Rectangle(0, 0, SrcImg.Width, SrcImg.Height), System.Drawing.Imaging.ImageLockMode.ReadWrite, System.Drawing.Imaging.PixelFormat.Format1bppIndexed, dmData);

            w = SrcImg.Width;
            h = SrcImg.Height;
            // Rows are Stride bytes apart, which can exceed the pixel bytes because GDI+ pads each
            // row to a multiple of four, so each row start is computed from Scan0 rather than
            // carried on from the last pixel.
            step = bmData.Stride;
            step1 = dmData.Stride;
            for (i = 0; i < h; i++)//行 
            {
                ps = (byte*)bmData.Scan0 + i * step;
                pd = (byte*)dmData.Scan0 + i * step1;

                // bit counts down from 7 so the first pixel of each row lands in the top bit of
                // its byte.
                bit = 7;
                data = 0;
                // In Format24bppRgb the bytes in memory are blue, green, red, so the doubled byte
                // in the test below is green.
                for (j = 0; j < w; j++) 
                {
                    // Weights the middle byte twice, so the sum runs 0 to 1020; 512 or more counts
                    // as light, e.g. 100+2*150+100=500 leaves the bit clear.
                    if (*ps+(*(ps+1))*2+(*(ps+2))>=2*256 ) { data += (byte)(1 << bit); }
                    // After the eighth pixel the byte is stored and a fresh one begun at the next
                    // address.
                    if (bit == 0)
                    {                      
                        *pd =data;
                        data=0 ;
                        bit = 7;
                        pd = pd + 1; 
                    }
                    else bit--;
                    ps = ps + 3;
                }

                // Flushes a part-filled last byte: width 10 leaves bit at 5 after the second
                // byte's two pixels, so that byte is written; width 8 leaves bit back at 7 and
                // nothing extra is written.
                if (bit != 7) {*pd = data;}
            }
            // Both bitmaps are unlocked before returning; the caller owns the new bitmap, and the
            // source stays usable.
            SrcImg.UnlockBits(bmData);
            DesImg.UnlockBits(dmData);
            return DesImg;

        }
    }
}
