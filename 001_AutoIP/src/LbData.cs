/*
 * Holds one device row's serial number, network settings, selection state and progress as a
 * bindable model. Each setter except Mac raises PropertyChanged with its property name so a bound
 * view can refresh. LbType and LbNum are read-only splits of the serial, and ProgressImg draws the
 * progress value as a bar image.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace AutoIP
{
    class LbData:INotifyPropertyChanged
    {
        private Boolean _checked;
        private String _ip;
        private String _netmask;
        private String _gateway;
        private String _lbSN;
        private int _progress;

        public Boolean Checked
        {
            get { return _checked; }
            set { _checked = value; NotifyPropertyChanged("Checked"); }
        }
        public String LbSN
        {
            private get { return _lbSN; }
            set { _lbSN = value; NotifyPropertyChanged("LbSN"); }
        }
        /// <summary>
        /// Takes the first five characters of the serial, or the whole serial when it is shorter;
        /// for "AB123XYZ" this gives "AB123".
        /// </summary>
        public String LbType
        {
            get
            {
                if (String.IsNullOrEmpty(LbSN)) return "N/A";
                else return LbSN.Length >= 5 ? LbSN.Substring(0, 5) : LbSN;
            }
        }
        public String LbNum
        {
            get
            {
                // Returns what follows the first five characters, so "AB123XYZ" gives "XYZ"; a
                // serial of five or fewer characters gives lowercase "n/a".
                if (String.IsNullOrEmpty(LbSN)) return "N/A";
                else return LbSN.Length >5 ? LbSN.Substring(5) : "n/a";
            }
        }
        /// <summary>
        /// Unlike the other settable properties, changes here raise no notification.
        /// </summary>
        public String Mac { get; set; }
        public String IP
        {
            get { return _ip; }
            set { _ip = value; NotifyPropertyChanged("IP"); }
        } 
        public String Netmask
        {
            get { return _netmask; }
            set { _netmask = value; NotifyPropertyChanged("Netmask"); }
        } 
        public String Gateway
        {
            get { return _gateway; }
            set { _gateway = value; NotifyPropertyChanged("Gateway"); }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void NotifyPropertyChanged(String propertyName)
        {
            // With no subscribers the event is null, so raising it is skipped.
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this,new PropertyChangedEventArgs(propertyName));
            }
        }

        public int Progress
        {
            set {_progress =value; NotifyPropertyChanged("Progress");}
            private get { return _progress; }
        }

        public Image ProgressImg
        {
            get {
                // A new bitmap is built on every read.
                Bitmap bm = new Bitmap(104, 30);
                using (Graphics g = Graphics.FromImage(bm))
                using (Brush brush = new LinearGradientBrush(new Point(30, 2),
                    new Point(30, 30), Color.Black, Color.Gray))
                {
                    g.Clear(Color.White);
                    // Progress is the bar width in pixels starting at x=2, so 100 fills to x=102
                    // of the 104-pixel width.
                    g.FillRectangle(brush, 2, 2, Progress, 26);
                }
                    return bm;
            }
        }
    }
}
