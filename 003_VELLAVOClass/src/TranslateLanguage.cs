using System.Collections.Generic;
using System.Windows.Forms;

namespace VELLAVO.Class
{
    /// <summary>
    /// 按当前语言文件翻译窗体上的文字：语言文件中以窗体名为节，
    /// 以 Pub.Encode("控件名.Text") 为键（窗体自身为 "窗体名.Text"）。
    /// 读过的节缓存起来，切换语言后先 Clear()。
    /// </summary>
    public class TranslateLanguage
    {
        private Dictionary<string, Dictionary<string, string>> sections = new Dictionary<string, Dictionary<string, string>>();

        public void Clear()
        {
            sections.Clear();
        }

        private Dictionary<string, string> Section(string name)
        {
            Dictionary<string, string> texts;
            if (!sections.TryGetValue(name, out texts))
            {
                texts = new Dictionary<string, string>();
                inifiles f = new inifiles(Pub.CurrentlyLanguage);
                string[] keys = f.GetIdents(name);
                for (int i = 0; i < keys.Length; i++)
                {
                    texts[keys[i]] = f.IniReadValue(name, keys[i], "");
                }
                sections[name] = texts;
            }
            return texts;
        }

        /// <summary>
        /// 语言文件中该控件的文字，没有时为原来的文字
        /// </summary>
        private static string TextOf(Dictionary<string, string> texts, string name, string text)
        {
            string s;
            if (name != "" && texts.TryGetValue(Pub.Encode(name + ".Text"), out s) && s.Trim() != "")
            {
                return s;
            }
            return text;
        }

        private void Execute(Dictionary<string, string> texts, Control c)
        {
            c.Text = TextOf(texts, c.Name, c.Text);
            if (c is ToolStrip) Execute(texts, ((ToolStrip)c).Items);
            if (c.ContextMenuStrip != null) Execute(texts, c.ContextMenuStrip.Items);
            foreach (Control child in c.Controls)
            {
                Execute(texts, child);
            }
        }

        private void Execute(Dictionary<string, string> texts, ToolStripItemCollection items)
        {
            foreach (ToolStripItem item in items)
            {
                item.Text = TextOf(texts, item.Name, item.Text);
                if (item is ToolStripDropDownItem) Execute(texts, ((ToolStripDropDownItem)item).DropDownItems);
            }
        }

        public void Execute(Form form)
        {
            Dictionary<string, string> texts = Section(form.Name);
            if (texts.Count == 0) return;
            Execute(texts, form);
        }
    }
}
