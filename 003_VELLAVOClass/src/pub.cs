/*
 * Collects static helpers shared by the application's forms. They cover reversible DES text
 * encoding, numeric string checks, saving and restoring DataGridView column widths, and reading
 * settings from system.ini beside the executable. They also convert between comma, line-break and
 * "#13" separated text, export grid or query results as tab-separated text, enable form controls
 * by edit mode and Tag, and threshold 24-bit images to 1-bit. Static state is created on first use
 * of the class, including a DbClass whose query methods read DbClass.connectionString at call
 * time. The settings properties reopen system.ini on every access instead of caching values.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Security.Cryptography;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using System.Drawing.Printing;
using System.Drawing.Imaging;
using System.IO.Compression;
using ICSharpCode.SharpZipLib.Zip;


namespace VELLAVO.Class
{
    public class Pub
    {
        public const string DBDateTimeFormat = "yyyy-MM-dd HH:mm:ss";
        /// <summary>
        /// The ASCII bytes of this constant and of IV_64 become the DES key and IV in Encode and
        /// Decode. Each must therefore encode to exactly 8 bytes, and both methods must use the
        /// same pair for text to round-trip.
        /// </summary>
        private const string KEY_64 = "CHANGEME";
        private const string IV_64 = "CHANGEME";
        public static string PostErrorMsg = "Post data fail";


        /// <summary>
        /// Created at type initialisation, but its query methods use whatever
        /// DbClass.connectionString holds when they are called. RefreshDevice and SaveTxt only need
        /// the string set before they run.
        /// </summary>
        private static DbClass db1 = new DbClass();
        /// <summary>
        /// Stays loLabel until SetLanguageOption changes it; CurrentlyLanguage reads it to choose
        /// the PLU or the label name.
        /// </summary>
        private static LanguageOption LngOption = LanguageOption.loLabel;
        public static Languages language1 = new Languages();
        public static devices device1 = new devices();
        public static devices selectdevice = new devices();
        public static TranslateLanguage translate1 = new TranslateLanguage();
        public static SystemStringDefines systemstringdefine1 = new SystemStringDefines();
        public static UserInfo CurUserInfo = new UserInfo();
        public static int labelHeight;  //每个条美尺的象素高度 
        public static int labelmodeIndex = 0; //label 当前工作模式
        public static bool IsSetPreHeight = false;
        public static int HeadPreHeight = 0;


        /// <summary>
        /// Reverses StrToHex: every two hex digits become one byte, and the bytes are decoded with
        /// the system default code page, so "4142" gives "AB". An odd trailing digit is ignored,
        /// and a non-hex pair throws FormatException.
        /// </summary>
        private static string HexToStr(string str)
        {
            string sVal = "";
            byte[] val = new byte[str.Length / 2];
            for (int i = 0; i < str.Length / 2; i++)
            {
                sVal = str.Substring(i * 2, 2);
                val[i] = Convert.ToByte(sVal, 16);
            }
            return System.Text.Encoding.Default.GetString(val);
        }
        /// <summary>
        /// 转16进制
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        private static string StrToHex(string str)
        {
            string sVal = "";
            // Each byte becomes two uppercase hex digits, so "AB" turns into "4142" and the result
            // is always twice the byte count.
            byte[] val = System.Text.Encoding.Default.GetBytes(str);
            for (int i = 0; i < val.Length; i++)
            {
                sVal += val[i].ToString("X2");
            }
            return sVal;
        }

        /// <summary>
        /// 解密
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static string Decode(string str)
        {
            // The hex layer is undone first. Only an invalid Base64 result is caught and reported
            // as null; bad hex or a failed decryption still throws.
            string s = HexToStr(str);
            byte[] keyIV = System.Text.Encoding.ASCII.GetBytes(IV_64);
            byte[] key = System.Text.Encoding.ASCII.GetBytes(KEY_64);
            byte[] byEnc;
            try
            {
                byEnc = Convert.FromBase64String(s);
            }
            catch
            {
                return null;
            }

            DESCryptoServiceProvider cryptoProvider = new DESCryptoServiceProvider();
            MemoryStream ms = new MemoryStream(byEnc);
            CryptoStream cst = new CryptoStream(ms, cryptoProvider.CreateDecryptor(key, keyIV), CryptoStreamMode.Read);
            StreamReader sr = new StreamReader(cst);
            // Reading the whole CryptoStream decrypts the data and strips the padding that Encode
            // added.
            return sr.ReadToEnd();
        }
        /// <summary>
        /// Des加密
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public static string Encode(string data)
        {
            // Produces DES ciphertext as Base64, then hex-encodes that Base64 text; Decode undoes
            // the two steps in the opposite order.
            byte[] byKey = System.Text.Encoding.ASCII.GetBytes(KEY_64);
            byte[] byIV = System.Text.Encoding.ASCII.GetBytes(IV_64);
            DESCryptoServiceProvider cryptoProvider = new DESCryptoServiceProvider();
            int i = cryptoProvider.KeySize;
            MemoryStream ms = new MemoryStream();
            CryptoStream cst = new CryptoStream(ms, cryptoProvider.CreateEncryptor(byKey, byIV), CryptoStreamMode.Write);
            StreamWriter sw = new StreamWriter(cst);
            sw.Write(data);
            // The writer must be flushed before FlushFinalBlock so its buffered characters reach
            // the CryptoStream. Otherwise the end of the text would be left out of the final
            // padded block.
            sw.Flush();
            cst.FlushFinalBlock();
            sw.Flush();
            // GetBuffer can return more capacity than was written, so only ms.Length bytes are
            // encoded.
            string str = Convert.ToBase64String(ms.GetBuffer(), 0, (int)ms.Length);
            return StrToHex(str);
        }



        /// <summary>
        /// 判断字符串是否整形，如果不是返回0
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        public static string GetDefIntVal(string s)
        {
            // When the text parses, the original text is returned rather than a normalised number,
            // so " 12" comes back with its spaces. Null, empty or "12a" give "0".
            if (int.TryParse(s, out int num))
            {
                return s;
            }
            else
            {
                return "0";
            }

        }
        /// <summary>
        /// 判断字符串是否是小数如果不是返回0
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        public static string GetDefFloatVal(string s)
        {
            // Parsing uses the current culture. As in GetDefIntVal, a valid string is returned
            // unchanged and anything else becomes "0".
            if (float.TryParse(s, out float num))
            {
                return s;
            }
            else
            {
                return "0";
            }
        }
        /// <summary>
        /// 提供保存DataGridView列表的字段顺序与宽度
        /// </summary>
        /// <param name="g"></param>
        public static void SaveGridConfig(DataGridView g, string name)
        {
            // Writes one "name,width" line per column into the Config folder beside the
            // executable, replacing any earlier file of the same name; LoadGridConfig reads this
            // format back.
            string sName = engendertmpfile("Config", name);
            using (FileStream fs = new FileStream(sName, FileMode.Create, FileAccess.Write, FileShare.None))
            {
                using (StreamWriter writer = new StreamWriter(fs, Encoding.Default))
                {

                    for (int i = 0; i < g.Columns.Count; i++)
                    {
                        string s = g.Columns[i].Name.ToString() + "," + g.Columns[i].Width.ToString();

                        writer.WriteLine(s);

                    }
                }
            }
        }
        /// <summary>
        /// 根据配置文件载入指定的列表订义格式
        /// </summary>
        /// <param name="g"></param>
        public static void LoadGridConfig(DataGridView g, string name)
        {
            string sName = engendertmpfile("Config", name);
            // A missing file leaves the grid unchanged.
            if (!File.Exists(sName)) return;
            using (FileStream fs = new FileStream(sName, FileMode.Open, FileAccess.Read, FileShare.None))
            {
                using (StreamReader reader =new StreamReader(fs,Encoding.Default))
                {
                    string sLineData="";
                    while ((sLineData = reader.ReadLine()) != null)
                    {
                        string[] sArray = sLineData.Split(',');
                        // Only widths are restored, and lines naming columns the grid no longer
                        // has are skipped. For a known column, a line without a comma or with a
                        // non-numeric width throws.
                        if (g.Columns.Contains(sArray[0])) g.Columns[sArray[0]].Width = Convert.ToInt32(sArray[1]);
                    }
                }
            }
        }
        /// <summary>
        /// LANGUAGE
        /// </summary>
        /// <param name="option"></param>
        public static void SetLanguageOption(LanguageOption option)
        {
            // The option is stored first, then systemstringdefine1 is cleared and reloaded, so it
            // is rebuilt after the change.
            LngOption = option;
            systemstringdefine1.Clear();
            systemstringdefine1.LoadPLUorLab();
        }
        /// <summary>
        /// 提供当前工程名称
        /// </summary>
        public static string ProjectName
        {
            get { 
                // Each read opens system.ini in the startup folder, passing "" as the default for
                // the Project key.
                string filepath = System.Windows.Forms.Application.StartupPath + "\\system.ini";
                inifiles oInifile = new inifiles(filepath);
                return oInifile.IniReadValue("default", "Project", "");
            }
        }
        /// <summary>
        /// 提供启动工作站 1：为启动动态条码软件 0不起动
        /// </summary>
        public static Int32 IncludeStation
        {
            get
            {
                //当前路径
                string filepath = System.Windows.Forms.Application.StartupPath + "\\system.ini";
                inifiles oInifile = new inifiles(filepath);
                // The stored value must be an integer. "0" is passed as the default, and
                // non-numeric text makes Convert.ToInt32 throw.
                return Convert.ToInt32(oInifile.IniReadValue("default", "IncludeStation", "0"));

            }

        }
        /// <summary>
        /// 提供当前的语言的编号
        /// </summary>
        public static int CurrentlyLanguageId
        {
            get {
                string filepath = System.Windows.Forms.Application.StartupPath + "\\system.ini";
                inifiles oInifile = new inifiles(filepath);
                return Convert.ToInt32(oInifile.IniReadValue("default", "Languageid", "0"));
            }
            // Writes the id back to the same file, so the next read of this property or of
            // CurrentlyLanguage sees it.
            set {
                string filepath = System.Windows.Forms.Application.StartupPath + "\\system.ini";
                inifiles oInifile = new inifiles(filepath);
                oInifile.IniWriteValue("default", "Languageid", value.ToString());
            }
        }
        /// <summary>
        /// 提供当前的语言
        /// </summary>
        public static string CurrentlyLanguage
        {
            get {
                string filepath = System.Windows.Forms.Application.StartupPath + "\\system.ini";
                inifiles oInifile = new inifiles(filepath);
                int languageid = Convert.ToInt32(oInifile.IniReadValue("default", "Languageid", "0"));
                // An id with no matching LanguageItem gives an empty string. Otherwise LngOption
                // picks the PLU name for loPLU and the label name for every other option.
                LanguageItem item= language1.IndexOf(languageid);
                if(item==null) return "";
                if (LngOption==LanguageOption.loPLU)return item.LanguagePlu;
                return item.LanguageLabel;               
            }
        }


        //---------------------------------------------------------------------

        /// <summary>
        /// 提供保存当前特征的临存文件夹
        /// </summary>
        public static string engendertmpdir(string dir)
        {
            // Creates the folder under the startup path when needed and returns it with a trailing
            // backslash, so a file name can be appended directly.
            string rslt = System.Windows.Forms.Application.StartupPath +
                           "\\" + dir +
                           "\\";
            if (!Directory.Exists(rslt))
            {
                Directory.CreateDirectory(rslt);
            }
            return rslt;

        }
        /// <summary>
        /// 提供指定文件临存文件夹
        /// </summary>
        public static string engendertmpfile(string dir, string name)
        {
            // Handles the folder as engendertmpdir does, but the returned path already includes
            // name; only the folder is created, never the file.
            string str;
            str = System.Windows.Forms.Application.StartupPath + "\\" + dir + "\\";

            if (!Directory.Exists(str))
            {
                Directory.CreateDirectory(str);
            }
            return str + name;
        }

        /// <summary>
        /// 提供保存临存文件所在文件夹，当对应文件夹不存在时自动产生
        /// </summary>
        public static string engendertmpfile(string name)
        {
            // Files without an explicit folder go under Debug beside the executable.
            return engendertmpfile("Debug", name);
        }
        /// <summary>
        /// 刷新设备列表到界面上
        /// </summary>
        public static void RefreshDevice()
        {
             DataSet dataset = new DataSet();
             // The dataset carries these columns of MachineManger under these names and is handed
             // to device1.loadDevice.
             dataset = db1.ReadRows(dataset, "select machineid,host,port,baudrate,comname,mode,Nickname,DeviceID,State,ProtocolType from MachineManger");
             Pub.device1.loadDevice(dataset);
        }



        public static string QuotedStr(string s)
        {
            // Doubles single quotes and wraps the result in quotes for SQL text, so O'Neil becomes
            // 'O''Neil'. Null yields two quotes with nothing between them.
            return "'" + (s == null ? s : s.Replace("'", "''")) + "'";
        }


        public static string converttostringrn(string txt)
        {
            // Splits on commas, trims each piece and joins the pieces with CR LF, so "a, b"
            // becomes "a", CR LF, "b"; converttostringdot reverses this.
            string[] values = txt.Split(',');
            string newStr = "";
            for (int i = 0; i < values.Count(); i++)
            {
                newStr += values[i].Trim();
                if (i < values.Count() - 1)
                {
                    newStr = newStr + (char)13 + (char)10;
                }
            }

            return newStr;
        }

        public static string converttostringrntt(string txt)
        {
            // Each piece after the first loses its first two characters, which drops the "13" left
            // by splitting text from converttostringenter: "a#13b" splits into "a" and "13b" and
            // becomes "a", CR LF, "b". Each such piece must be at least two characters long for
            // Substring to succeed.
            string[] values = txt.Split('#');
            string newStr = "";
            for (int i = 0; i < values.Count(); i++)
            {
                if (i > 0)
                    newStr += values[i].Substring(2, values[i].Length - 2).Trim();
                else
                    newStr += values[i].Trim();
                if (i < values.Count() - 1)
                {
                    newStr = newStr + (char)13 + (char)10;
                }
            }

            return newStr;
        }
        public static string converttostringdot(string txt)
        {
            // Splitting on LF and then trimming each line also removes the CR before it, so
            // "a\r\nb" becomes "a,b".
            string[] values = txt.Split('\n');
            string newStr = "";
            for (int i = 0; i < values.Count(); i++)
            {

                newStr += values[i].Trim();
                if (i < values.Count() - 1)
                {
                    newStr += ",";
                }
            }

            return newStr;
        }

        public static string converttostringenter(string txt)
        {
            // Lines are trimmed and joined with the literal text "#13", which converttostringrntt
            // turns back into line breaks.
            string[] values = txt.Split('\n');
            string newStr = "";

            for (int i = 0; i < values.Count(); i++)
            {

                newStr += values[i].Trim();
                if (i < values.Count() - 1)
                {
                    newStr += "#13";

                }
            }
            return newStr;
        }

        public static bool IsNum(string value)
        {
            double output = 0;

            try
            {
                output = Convert.ToDouble(value);
            }
            catch
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// 设置页面是否可以编辑
        /// </summary>
        /// <param name="oCtr"></param>
        /// <param name="mode"></param>
        public static void IsControlsEanbled(Control oCtr, ControlOption mode)
        {
            // Recurses down the control tree, but only controls without children are passed to
            // IsEanbled, so containers keep their own state. A child tagged "99" is skipped
            // together with everything inside it.
            if (oCtr == null)
            {
                return;
            }
            if (!oCtr.HasChildren)
            {
                IsEanbled(oCtr, mode);

            }
            else
            {
                for (int i = 0; i < oCtr.Controls.Count; i++)
                {
                    if (oCtr.Controls[i].Tag != null)
                    {
                        if (oCtr.Controls[i].Tag.ToString() == "99")// 跳过执行不成功
                            continue;
                    }

                    IsControlsEanbled(oCtr.Controls[i], mode);
                }
            }
        }


        public static bool SaveText(string filename, DataGridView grid)
        {
            bool asexcel = false;
            string txtline = "";
            // A .xls name in any letter case is switched to .txt, so "out.xls" becomes "out.txt";
            // that text file is what gets written and later converted.
            if (System.IO.Path.GetExtension(filename).ToUpper() == ".XLS")
            {
                asexcel = true;
                filename = filename.Substring(0, filename.Length - 3);
                filename += "txt";
            }
            // An empty grid writes no file, yet the method still returns true.
            if (grid.RowCount > 0)
            {
                using (StreamWriter tw = new StreamWriter(filename, false, Encoding.Default))
                {
                    if (asexcel)
                    {
                        for (int i = 0; i < grid.ColumnCount; i++)
                        {
                            if (grid.Columns[i].Visible)
                            {
                                // The header is written only for the spreadsheet case, from each
                                // visible column's DataPropertyName, tab-separated, with the
                                // trailing tab trimmed on the next line.
                                txtline += grid.Columns[i].DataPropertyName.ToString() + '\t';
                            }
                        }
                        if (txtline.Length > 0) txtline = txtline.Substring(0, txtline.Length - 1);
                        tw.WriteLine(txtline);
                    }
                    for (int i = 0; i < grid.RowCount; i++)
                    {
                        // The blank row a grid shows for adding entries is not exported.
                        if (grid.Rows[i].IsNewRow) continue;
                        txtline = "";
                        for (int j = 0; j < grid.ColumnCount; j++)
                        {

                            if (grid.Columns[j].Visible) txtline += Convert.ToString(grid.Rows[i].Cells[j].Value) + '\t';
                        }
                        if (txtline.Length > 0)
                            txtline = txtline.Substring(0, txtline.Length - 1);
                        tw.WriteLine(txtline);

                    }
                }
                // Runs after the using block, so the text file is flushed and closed before
                // QuanotraLs2Dll._ExportFileToXls receives its path.
                if (asexcel) QuanotraLs2Dll._ExportFileToXls(filename);
            }
            return true;
        }
        /// <summary>
        /// 保存报表输出
        /// </summary>
        /// <param name="filename"></param>
        /// <param name="sql"></param>
        /// <returns></returns>
        public static bool SaveTxt(string filename, string sql)
        {
            DataTable dataTable = new DataTable();
            // Writes the query result with no header, one tab-separated line per row; unlike
            // SaveText, each line keeps its trailing tab.
            dataTable = db1.ReadRows(dataTable, sql);

            if (dataTable.Rows.Count > 0)
            {
                using (StreamWriter tw = new StreamWriter(filename, false, Encoding.Default))
                {
                    for (int i = 0; i < dataTable.Rows.Count; i++)
                    {
                        DataRow dr = dataTable.Rows[i];

                        string txtline = "";
                        for (int j = 0; j < dataTable.Columns.Count; j++)
                        {
                            // Boolean columns are written as 1 or 0 instead of True or False, and
                            // a DBNull value in such a column becomes 0.
                            if (dataTable.Columns[j].DataType == typeof(System.Boolean))
                            {
                                if (dr[j].ToString().ToUpper() == "TRUE")
                                {
                                    txtline += "1" + '\t';
                                }
                                else
                                {
                                    txtline += "0" + '\t';
                                }
                            }
                            else
                            {
                                txtline += dr[j].ToString() + '\t';
                            }
                        }
                        tw.WriteLine(txtline);

                    }
                    tw.Close();

                }
            }
            return true;
        }
        /// <summary>
        /// Only text boxes, check boxes, combo boxes, date pickers, buttons, group boxes and radio
        /// buttons are changed; other controls keep their state.
        /// </summary>
        private static void IsEanbled(Control oCtr, ControlOption mode)
        {
            bool enable = true;
            if (oCtr is TextBox || oCtr is CheckBox || oCtr is ComboBox || oCtr is DateTimePicker || oCtr is Button || oCtr is GroupBox || oCtr is RadioButton)
            {
                // Browse, save and cancel disable the control, and append enables it. Edit enables
                // it unless its Tag is "1".
                switch (mode)
                {
                    case ControlOption.coBrowse:
                        oCtr.Enabled = !enable;
                        break;
                    case ControlOption.coAppend:
                        oCtr.Enabled = enable;
                        break;
                    case ControlOption.coEdit:
                        if (oCtr.Tag != null)
                        {
                            if (oCtr.Tag.ToString() == "1")
                            {
                                oCtr.Enabled = !enable;
                            }
                            else
                            {
                                oCtr.Enabled = enable;
                            }
                        }
                        else
                        {
                            oCtr.Enabled = enable;
                        }
                        break;
                    case ControlOption.coSave:
                        oCtr.Enabled = !enable;
                        break;
                    case ControlOption.coCancel:
                        oCtr.Enabled = !enable;
                        break;
                }
                // Tags then override the mode: "99" always enables the control and "2" always
                // disables it.
                if (oCtr.Tag != null)
                {
                    switch (oCtr.Tag.ToString())
                    {
                        case "99":
                            oCtr.Enabled = true;// 总是执行
                            break;
                        case "2":      // 只能浏览
                            oCtr.Enabled = !enable;
                            break;
                    }

                }


                // Enabled text and combo boxes get the normal window colour, and disabled ones get
                // InactiveCaption.
                if (oCtr is TextBox || oCtr is ComboBox)
                {
                    if (oCtr.Enabled)
                    {
                        oCtr.BackColor = SystemColors.Window;
                    }
                    else
                    {
                        oCtr.BackColor = SystemColors.InactiveCaption;
                    }
                }
            }

        }

        /// <summary>
        /// 24bpp转换成单色bmp文件
        /// </summary>
        /// <param name="SrcImg">24bpp bmp文件</param>
        /// <returns></returns>
        public static unsafe System.Drawing.Bitmap ConvertTo24bppTo1bpp(System.Drawing.Bitmap SrcImg)
        {
            // Uses a fixed threshold with no dithering. Each pixel becomes one bit, packed eight
            // to a byte with the leftmost pixel in the highest bit.
            Bitmap DesImg = new Bitmap(SrcImg.Width, SrcImg.Height, System.Drawing.Imaging.PixelFormat.Format1bppIndexed);
            System.Drawing.Imaging.BitmapData SrcImgData = new System.Drawing.Imaging.BitmapData();
            // Requesting Format24bppRgb means each source pixel is read as three bytes in blue,
            // green, red order.
            SrcImg.LockBits(new Rectangle(0, 0, SrcImg.Width, SrcImg.Height),
                          System.Drawing.Imaging.ImageLockMode.ReadOnly,
                          System.Drawing.Imaging.PixelFormat.Format24bppRgb, SrcImgData);

            System.Drawing.Imaging.BitmapData DesImgData = new System.Drawing.Imaging.BitmapData();
            DesImg.LockBits(new Rectangle(0, 0, SrcImg.Width, SrcImg.Height),
                          System.Drawing.Imaging.ImageLockMode.ReadWrite,
                          System.Drawing.Imaging.PixelFormat.Format1bppIndexed, DesImgData);


            int SrcWidth = SrcImg.Width, SrcHeight = SrcImg.Height, SrcStride = SrcImgData.Stride;
            int DesStride = DesImgData.Stride;
            var ptrSrcImg = (byte*)SrcImgData.Scan0.ToPointer();
            var ptrDesImg = (byte*)DesImgData.Scan0.ToPointer();

            int widthbit = 7;
            int col = 0;
            for (int j = 0; j < SrcHeight; j++)
            {
                // Both pointers restart from Scan0 on every row using the stride, because rows can
                // be padded beyond their pixel data.
                ptrSrcImg = (byte*)SrcImgData.Scan0.ToPointer() + j * SrcStride;
                ptrDesImg = (byte*)DesImgData.Scan0.ToPointer() + j * DesStride;
                widthbit = 7;
                col = 0;
                for (int i = 0; i < SrcWidth; i++)
                {
                    // Brightness is blue + 2 x green + red, in the range 0 to 1020, and a pixel
                    // counts as bright at 512 or more. Mid-grey 128,128,128 gives 512 and sets its
                    // bit; 127,127,127 gives 508 and leaves it clear.
                    bool bright = ((ptrSrcImg[0]) + (ptrSrcImg[1] << 1) + ptrSrcImg[2]) >= 512;
                    if (bright)
                    {
                        // A set bit selects palette entry 1 of the new bitmap.
                        col += 1 << widthbit;
                    }
                    if (widthbit == 0)
                    {
                        *ptrDesImg = (byte)col;
                        col = 0;
                        widthbit = 7;
                        ptrDesImg++;
                    }
                    else
                    {
                        widthbit--;
                    }
                    ptrSrcImg += 3;
                }
                // When the width is not a multiple of 8, the row's last partial byte is stored
                // here with its unused low bits zero. For width 10, the second byte holds pixels 8
                // and 9 in bits 7 and 6.
                if (widthbit != 7)
                    *ptrDesImg = (byte)col;
            }
            // Both bitmaps are unlocked before the result is returned, since a locked bitmap
            // cannot be drawn.
            SrcImg.UnlockBits(SrcImgData);
            DesImg.UnlockBits(DesImgData);

            return DesImg;
        }
    }
}
