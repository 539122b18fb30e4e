using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace VELLAVO.Class
{
    /// <summary>
    /// 一种语言：单品程序和标签设计所用的语言文件
    /// </summary>
    public class LanguageItem
    {
        private int id = 0;
        private string languageplu = "";
        private string languagelabel = "";
        public int Id { get { return id; } set { id = value; } }
        public string LanguagePlu { get { return languageplu; } set { languageplu = value; } }
        public string LanguageLabel { get { return languagelabel; } set { languagelabel = value; } }
    }
    /// <summary>
    /// 已安装的语言，读自 language\language.ini 的 [Languages] 节：
    /// 每行 "语言编号=单品语言文件,标签语言文件"，文件在 language 文件夹中。
    /// </summary>
    public class Languages : List<LanguageItem>
    {
        public Languages()
        {
            string dir = Application.StartupPath + "\\language\\";
            inifiles f = new inifiles(dir + "language.ini");
            string[] ids = f.GetIdents("Languages");
            for (int i = 0; i < ids.Length; i++)
            {
                string[] files = f.IniReadValue("Languages", ids[i], "").Split(',');
                LanguageItem item = new LanguageItem();
                item.Id = Convert.ToInt32(ids[i]);
                item.LanguagePlu = dir + files[0].Trim();
                item.LanguageLabel = dir + files[files.Length - 1].Trim();
                Add(item);
            }
        }
        /// <summary>
        /// 按语言编号查找，没有时返回 null
        /// </summary>
        public LanguageItem IndexOf(int languageid)
        {
            for (int i = 0; i < Count; i++)
            {
                if (this[i].Id == languageid)
                {
                    return this[i];
                }
            }
            return null;
        }
    }
}
