/*
 * Holds two in-memory lookup tables of display text that are filled with built-in captions when
 * constructed and then overlaid with translations from a language file. SystemStringDefines maps a
 * field name to a caption and uses a string id as the translation key, while ErrDefines maps an
 * integer error code to a caption. In both, the constructor first adds every built-in entry and
 * only then reads the language file, so the overlay reaches every entry. A blank translated value
 * leaves the built-in caption in place. Lookups are linear scans that return the first match.
 */
using System;
using System.Collections.Generic;

namespace VELLAVO.Class
{
    /// <summary>
    /// One translatable text entry: Id is the key used in the language file, FieldName is the key
    /// callers look up by, and Caption is the text handed back.
    /// </summary>
    public class SystemStringDefine
    {
        /// <summary>
        /// Ids from the int overload of AddDefine are stored as their decimal text, so 5 becomes
        /// "5"; the others are control-style names such as "newbtn.Text".
        /// </summary>
        private string id = "0";
        private string caption = "";
        private string fieldname = "";
        public string Id
        {
            get { return id; }
            set {id = value;}
        }
        public string Caption
        {
            get { return caption; }
            set {caption = value; }
        }
        public string FieldName
        {
            get{return fieldname;}
            set{fieldname = value;}
        }
    }
    /// <summary>
    /// List of entries that fills itself on construction. Because it derives from List, callers can
    /// also add, remove or reorder entries, and lookups follow list order.
    /// </summary>
    public class SystemStringDefines : List<SystemStringDefine>
    {
        /// <summary>
        /// Converts the number to its decimal string so numeric and named ids share one string key
        /// space in the language file.
        /// </summary>
        public void AddDefine(int id, string caption, string fieldname)
        {
            AddDefine(id.ToString(), caption, fieldname);
        }
        public void AddDefine(string id, string caption, string fieldname)
        {
            // Each call appends a new entry without checking for an existing id or field name, so
            // repeats are kept and the earlier one wins in IndexOf.
            SystemStringDefine define = new SystemStringDefine();
            define.Id = id;
            define.Caption= caption;
            define.FieldName = fieldname;
            this.Add(define);
        }
        /// <summary>
        /// Returns a caption rather than a position. It scans in list order, compares upper-cased
        /// field names so "ok", "OK" and "Ok" all match the entry added as OK, and returns the
        /// first match's caption. When nothing matches, the input itself comes back, so
        /// IndexOf("Unknown") yields "Unknown" instead of an empty string. A null argument throws
        /// when the list has entries, because ToUpper is called on it.
        /// </summary>
        public string IndexOf(string fieldname)
        {
            for (int i = 0; i < this.Count; i++)
            {
                if (this[i].FieldName.ToUpper() == fieldname.ToUpper())
                {
                    return this[i].Caption;
                }
            }
            return fieldname;
        }
        public string IndexOf(string fieldname,string serion)
        {
            return IndexOf(fieldname);
        }
        /// <summary>
        /// Overlays captions from one section of the language file at Pub.CurrentlyLanguage. Each
        /// entry is keyed by the Pub.Encode form of its Id.
        /// </summary>
        private void LoadLanguage(string section)
        {
            inifiles ini = new inifiles(Pub.CurrentlyLanguage);
            for (int i = 0; i < this.Count; i++)
            {
                SystemStringDefine define = this[i];
                // An empty default is passed so that a missing key reads as blank and fails the
                // check below.
                string text = ini.IniReadValue(section, Pub.Encode(define.Id.ToString()), "");
                // Only a trimmed copy is tested. A value that passes is stored untrimmed, and a
                // whitespace-only value leaves the built-in caption as it was.
                if (text.Trim() != "")
                {
                    define.Caption = text;
                }
            }
        }
        /// <summary>
        /// Appends the built-in table and then applies two sections of the language file. Calling
        /// it again on a filled list appends a second copy of every entry, and IndexOf keeps
        /// returning the first copy.
        /// </summary>
        public void LoadPLUorLab()
        {
            // Numeric ids run from 0 to 168 in order. The field name is what IndexOf matches, so
            // IndexOf("Sync") returns the caption stored for id 2, or its translation.
            this.AddDefine(0, "成功", "OK");
            this.AddDefine(1, "失败", "Fail");
            this.AddDefine(2, "同步", "Sync");
            this.AddDefine(3, "退出", "exit");
            this.AddDefine(4, "任务进行中...", "tasking");
            this.AddDefine(5, "正在删除单品数据...", "Delete plu data...");
            this.AddDefine(6, "正在下载程序...", "Download programme...");
            this.AddDefine(7, "测试通讯...", "Ping...");
            this.AddDefine(8, "导入", "Import");
            this.AddDefine(9, "正在导入单品数据...", "Import plu data...");
            this.AddDefine(10, "是", "Yes");
            this.AddDefine(11, "否", "No");
            this.AddDefine(12, "新秤(M3)", "lvM3Label");
            this.AddDefine(13, "旧秤(3.3V,5V)", "lvOLDLabel");
            this.AddDefine(14, "0度", "Eddy0");
            this.AddDefine(15, "90度", "Eddy90");
            this.AddDefine(16, "180度", "Eddy180");
            this.AddDefine(17, "270度", "Eddy270");
            this.AddDefine(18, "默认", "doNULL");
            this.AddDefine(19, "设计模式", "doDesign");
            this.AddDefine(20, "左对齐", "hoLeft");
            this.AddDefine(21, "居中", "hoCenter");
            this.AddDefine(22, "右对齐", "hoRight");
            this.AddDefine(23, "按坐标对齐", "hoCoordinate");
            this.AddDefine(24, "上对齐", "hoTop");
            this.AddDefine(25, "下对齐", "hoBottom");
            this.AddDefine(26, "默认", "foNULL");
            this.AddDefine(27, "边框", "foLine");
            this.AddDefine(28, "柜形", "Rectangle");
            this.AddDefine(29, "椭圆形", "Ellipse");
            this.AddDefine(30, "黙认", "None");
            this.AddDefine(31, "填充", "Fill");
            this.AddDefine(32, "请选择设备?", "SelectDevice");
            this.AddDefine(33, "登陆失败", "Loginfail");
            this.AddDefine(34, "密码错误", "passwordfail");
            this.AddDefine(35, "密码修改成功", "changepasswordok");
            this.AddDefine(36, "密码修改失败", "changepasswordfail");
            this.AddDefine(37, "重新程序才能生效?", "resetapp");
            this.AddDefine(38, "宽", "WidthInt");
            this.AddDefine(39, "窄", "NarrowInt");
            this.AddDefine(40, "数字", "Monthformat1");
            this.AddDefine(41, "两位英文", "Monthformat2");
            this.AddDefine(42, "三位英文", "Monthformat3");
            this.AddDefine(43, "四位英文", "Monthformat4");
            this.AddDefine(44, "不分隔", "tstoNULL");
            this.AddDefine(45, "每4位分隔", "tsto4C");
            this.AddDefine(46, "每5位分隔", "tsto5C");
            this.AddDefine(47, "每6位分隔", "tsto6C");
            this.AddDefine(48, "4-6-分隔", "tsto4_6_C");
            this.AddDefine(49, "粗体", "fpbBold");
            this.AddDefine(50, "细体", "fpbNormal");
            this.AddDefine(51, "正常", "fprNormal");
            this.AddDefine(52, "反白", "fprReverse");
            this.AddDefine(53, "固定高度", "fhFixHeight");
            this.AddDefine(54, "动态高度", "fhUnFixHeight");
            this.AddDefine(55, "高度不能大于140mm", "MaxHeight");
            this.AddDefine(56, "宽度不能大于56mm", "MaxWidth");
            this.AddDefine(57, "向上", "Top");
            this.AddDefine(58, "向右", "Right");
            this.AddDefine(59, "向下", "Bottom");
            this.AddDefine(60, "向左", "Left");
            this.AddDefine(61, "默认条码", "DefaultBarcode");
            this.AddDefine(62, "EAN13", "EAN13");
            this.AddDefine(63, "二维码", "PlanarCode");
            this.AddDefine(64, "128码", "EAN128");
            this.AddDefine(65, "EN8", "EN8");
            this.AddDefine(66, "交差25码", "INT25");
            this.AddDefine(67, "条码高度", "BarcodeHeight");
            this.AddDefine(68, "条码高度0", "barcode_height0");
            this.AddDefine(69, "条码高度1", "barcode_height1");
            this.AddDefine(70, "条码高度2", "barcode_height2");
            this.AddDefine(71, "条码高度3", "barcode_height3");
            this.AddDefine(72, "条码高度4", "barcode_height4");
            this.AddDefine(73, "条码高度5", "barcode_height5");
            this.AddDefine(74, "条码高度6", "barcode_height6");
            // For these size and number choices the caption is the digit text itself, and the id
            // does not follow the digit: Number10 has id 85 while Number1 has id 94.
            this.AddDefine(75, "0", "line0");
            this.AddDefine(76, "1", "line1");
            this.AddDefine(77, "2", "line2");
            this.AddDefine(78, "3", "line3");
            this.AddDefine(79, "0", "QRCodeSize0");
            this.AddDefine(80, "1", "QRCodeSize1");
            this.AddDefine(81, "2", "QRCodeSize2");
            this.AddDefine(82, "3", "QRCodeSize3");
            this.AddDefine(83, "4", "QRCodeSize4");
            this.AddDefine(84, "0", "Number0");
            this.AddDefine(85, "10", "Number10");
            this.AddDefine(86, "2", "Number2");
            this.AddDefine(87, "3", "Number3");
            this.AddDefine(88, "4", "Number4");
            this.AddDefine(89, "5", "Number5");
            this.AddDefine(90, "6", "Number6");
            this.AddDefine(91, "7", "Number7");
            this.AddDefine(92, "8", "Number8");
            this.AddDefine(93, "9", "Number9");
            this.AddDefine(94, "1", "Number1");
            this.AddDefine(95, "11", "Number11");
            this.AddDefine(96, "12", "Number12");
            this.AddDefine(97, "13", "Number13");
            this.AddDefine(98, "14", "Number14");
            this.AddDefine(99, "15", "Number15");
            this.AddDefine(100, "16", "Number16");
            this.AddDefine(101, "17", "Number17");
            this.AddDefine(102, "18", "Number18");
            this.AddDefine(103, "19", "Number19");
            this.AddDefine(104, "20", "Number20");
            this.AddDefine(105, "21", "Number21");
            this.AddDefine(106, "22", "Number22");
            this.AddDefine(107, "23", "Number23");
            this.AddDefine(108, "24", "Number24");
            this.AddDefine(109, "25", "Number25");
            this.AddDefine(110, "26", "Number26");
            this.AddDefine(111, "27", "Number27");
            this.AddDefine(112, "28", "Number28");
            this.AddDefine(113, "29", "Number29");
            this.AddDefine(114, "30", "Number30");
            this.AddDefine(115, "31", "Number31");
            this.AddDefine(116, "32", "Number32");
            this.AddDefine(117, "条码警告", "barcodecaution");
            this.AddDefine(118, "宽度不能大于72mm", "MaxWidthsize");
            this.AddDefine(119, "通讯异常", "communication exceptions");
            // Here the field name is a whole sentence, so callers must pass exactly this text
            // (case aside) to get the caption back.
            this.AddDefine(120, "图片超出下载尺寸，请重新调整！", "Picture exceeds download size,please readjust！");
            this.AddDefine(121, "在线", "Online");
            this.AddDefine(122, "离线", "Offline");
            this.AddDefine(123, "是否保存此标签？", "Whether to save this label ?");
            this.AddDefine(124, "提示", "Tips");
            this.AddDefine(125, "标签里面不会变动的文字，每张标签会固定打印出来的文字", "Text that doesn't change inside the label,Each label will pin the printed text");
            this.AddDefine(126, "程序已经运行,按确定关闭此窗口!", "The program is already running.Press OK to close this window。");
            this.AddDefine(127, "获取IP出错：", "Error getting IP:");
            this.AddDefine(128, "换行", "autoline1");
            this.AddDefine(129, "永不换行", "autoline2");
            this.AddDefine(130, "默认", "fontthickness1");
            this.AddDefine(131, "粗体", "fontthickness2");
            this.AddDefine(132, "标签重复，下载后会覆盖其中一张，是否确定要下载?", "Label Repeated,Is Download?");
            this.AddDefine(133, "没有标签可上载！", "No label upload!");
            this.AddDefine(134, "文件不存在！", "File does not exist!"); 
            this.AddDefine(135, "标签高度超过56mm时，禁止旋转90度或270度！", "labelrotate");
            this.AddDefine(136, "黑色", "Black");
            this.AddDefine(137, "白色", "White");
            this.AddDefine(138, "棕色", "Brown");
            this.AddDefine(139, "红色", "Red");
            this.AddDefine(140, "橙色", "Orange");
            this.AddDefine(141, "黄色", "Yellow");
            this.AddDefine(142, "绿色", "Green");
            this.AddDefine(143, "蓝色", "Blue");
            this.AddDefine(144, "紫色", "Purple");
            this.AddDefine(145, "灰色", "Darkgrey");
            this.AddDefine(146, "青色", "Cyan");
            this.AddDefine(147, "粉色", "Pink");
            this.AddDefine(148, "黄绿色", "Olivine");
            this.AddDefine(149, "正常", "StyleNormal");
            this.AddDefine(150, "小数位在上", "StyleUp");
            this.AddDefine(151, "小数位在下", "StyleDown");
            this.AddDefine(152, "不等分", "NoSplit");
            this.AddDefine(153, "水平等分", "HoriSplit");
            this.AddDefine(154, "垂直等分", "VertSplit");
            this.AddDefine(155, "四等分", "FourSplit");
            this.AddDefine(156, "透明", "Transparent");
            this.AddDefine(157, "MMDD-MMDD", "TextFormat1");
            this.AddDefine(158, "HH:MM-HH:MM", "TextFormat2");
            this.AddDefine(159, "截止时间MMDD HH:MM", "TextFormat3");
            this.AddDefine(160, "LS、TS、LP1、  2寸机型", "LS");
            this.AddDefine(161, "LP1 3寸机型", "LP1");
            this.AddDefine(162, "SL50-2.4 LCD", "LCD2.4");
            this.AddDefine(163, "SL31-2.13L EPD", "EPD2.13L");
            this.AddDefine(164, "SL24-2.9 EPD", "EPD2.9");
            this.AddDefine(165, "SL45-4.2 EPD", "EPD4.2");
            this.AddDefine(166, "SL32-2.13 EPD", "EPD2.13");
            this.AddDefine(167, "SL77-7 LCD", "LCD7");
            this.AddDefine(168, "SL88-10.1 LCD", "LCD10.1");
            // From here on the id equals the field name, so the language file key and the lookup
            // key are the same control-style text.
            this.AddDefine("newbtn.Text", "新建", "newbtn.Text");
            this.AddDefine("editbtn.Text", "编辑", "editbtn.Text");
            this.AddDefine("savebtn.Text", "保存", "savebtn.Text");
            this.AddDefine("deletebtn.Text", "删除", "deletebtn.Text");
            this.AddDefine("Cancelbtn.Text", "取消", "Cancelbtn.Text");
            this.AddDefine("refreshbtn.Text", "刷新", "refreshbtn.Text");
            this.AddDefine("firstbtn.Text", "第一条", "firstbtn.Text");
            this.AddDefine("nextbtn.Text", "下一条", "nextbtn.Text");
            this.AddDefine("previousbtn.Text", "上一条", "previousbtn.Text");
            this.AddDefine("lastbtn.Text", "最后一条", "lastbtn.Text");
            this.AddDefine("sendbtn.Text", "发送", "sendbtn.Text");
            this.AddDefine("closebtn.Text", "关闭", "closebtn.Text");
            this.AddDefine("openBtn.Text", "打开", "openBtn.Text");
            this.AddDefine("detectbutton.Text", "检测", "detectbutton.Text");
            this.AddDefine("SaveAsBtn.Text", "另存为", "SaveAsBtn.Text");
            this.AddDefine("settingbtn.Text", "设置", "settingbtn.Text");
            this.AddDefine("searchentrylbl1.Text", "搜索", "searchentrylbl1.Text");
            // The two sections are applied in this order. When both hold a non-blank value for the
            // same id, the ControlBar value is the one that remains.
            LoadLanguage("SystemStringDefines");
            LoadLanguage("ControlBar");
        }

        /// <summary>
        /// Construction runs the whole fill and translation step, so a new instance already
        /// reflects the current language file.
        /// </summary>
        public SystemStringDefines()
        {
            LoadPLUorLab();
        }
    }


    
    /// <summary>
    /// One error code and its text; Id defaults to 0 and Caption to empty until AddDefine sets
    /// them.
    /// </summary>
    public class ErrDefine
    {
        private int id = 0;
        private string caption = "";

        public int Id
        {
            get { return id; }
            set
            {
                id = value;
            }
        }

        public string Caption
        {
            get
            {
                return caption;
            }
            set
            {
                caption = value;
            }
        }

        public ErrDefine() { }
    }

    /// <summary>
    /// Error code table filled in the constructor. Entries keep insertion order, which is not
    /// numeric order, since 1001 and 1002 come before 256.
    /// </summary>
    public class ErrDefines : List<ErrDefine>
    {
        public void AddDefine(int id, string caption)
        {
            // Appends without checking for an existing code, so a repeated code keeps its first
            // caption in IndexOf.
            ErrDefine define = new ErrDefine();
            define.Id = id;
            define.Caption = caption;
            this.Add(define);
        }

        /// <summary>
        /// Linear scan on exact code equality that returns the first caption found. Unlike
        /// SystemStringDefines.IndexOf, it returns an empty string for an unknown code:
        /// IndexOf(262) and IndexOf(28) both give "" because neither code is added.
        /// </summary>
        public string IndexOf(int id)
        {
            for (int i = 0; i < this.Count; i++)
            {
                if (this[i].Id == id)
                {
                    return this[i].Caption;
                }
            }
            return "";
        }
        /// <summary>
        /// Same overlay rule as SystemStringDefines.LoadLanguage, using the fixed section
        /// ErrDefines.
        /// </summary>
        private void LoadLanguage()
        {
            inifiles ini = new inifiles(Pub.CurrentlyLanguage);
            for (int i = 0; i < this.Count; i++)
            {
                ErrDefine define = this[i];
                // The code is turned into decimal text before encoding, so code 5 is looked up
                // under the encoded form of "5".
                string text = ini.IniReadValue("ErrDefines", Pub.Encode(define.Id.ToString()), "");
                if (text.Trim() != "")
                {
                    define.Caption = text;
                }
            }
        }
        /// <summary>
        /// Adds the built-in codes before loading the language file. The overlay only touches
        /// entries that exist when it runs, so any code added afterwards keeps its built-in text.
        /// </summary>
        public ErrDefines()
        {
            this.AddDefine(0, "正常");
            this.AddDefine(1, "现正要交易模式或未清日报表");
            this.AddDefine(2, "(错误的程序ERR2)错误的主板号");
            this.AddDefine(3, "(更新错误ERR3)UPDATE 8K程式的CHECK SUM错误");
            this.AddDefine(4, "(更新错误ERR4)程序CHECK SUM错误");
            this.AddDefine(5, "程序下载失败");
            this.AddDefine(6, "现正要交易模式或现正在关机模式");
            this.AddDefine(7, "下载的数据长度超过可使用的空间(地址溢出)");
            this.AddDefine(8, "结构错误");
            this.AddDefine(9, "波特频错误");
            this.AddDefine(10, "包号错误");
            this.AddDefine(11, "记忆体未插入");
            this.AddDefine(12, "没有此功能");
            this.AddDefine(13, "HECR 命令错误");
            this.AddDefine(14, "旧键盘(备注:下载自定义键盘表)");
            this.AddDefine(15, "错误的头信息标题");
            this.AddDefine(16, "操作失败(备注:ECR操作上错误)");
            this.AddDefine(17, "正在打印");
            this.AddDefine(18, "不是连续同一种数据");
            this.AddDefine(19, "错误数据");
            this.AddDefine(20, "时间设定出错");
            this.AddDefine(21, "日期设定出错");
            this.AddDefine(22, "写入数据失败");
            this.AddDefine(23, "没空间");
            this.AddDefine(24, "没有纸");
            this.AddDefine(25, "上位机通信随机码不一致");
            this.AddDefine(26, "标签未取走");
            this.AddDefine(27, "打印机机盖打开");
            this.AddDefine(1001, "检查冲突");
            this.AddDefine(1002, "设备离线");
            // Codes 256 to 275 share one caption, except 262 and 263, which have no entry. A
            // translation can still give each code its own text because each code has a separate
            // key.
            this.AddDefine(256, "通讯失败");
            this.AddDefine(257, "通讯失败");
            this.AddDefine(258, "通讯失败");
            this.AddDefine(259, "通讯失败");
            this.AddDefine(260, "通讯失败");
            this.AddDefine(261, "通讯失败");
            this.AddDefine(264, "通讯失败");
            this.AddDefine(265, "通讯失败");
            this.AddDefine(266, "通讯失败");
            this.AddDefine(267, "通讯失败");
            this.AddDefine(268, "通讯失败");
            this.AddDefine(269, "通讯失败");
            this.AddDefine(270, "通讯失败");
            this.AddDefine(271, "通讯失败");
            this.AddDefine(272, "通讯失败");
            this.AddDefine(273, "通讯失败");
            this.AddDefine(274, "通讯失败");
            this.AddDefine(275, "通讯失败");



            // Must stay after the last AddDefine call so that every code can be translated.
            LoadLanguage();
        }
    }
}
