/*
 * Holds the elements of one element group and turns the visible ones into a ToolStrip of buttons.
 * Each read of ToolBar rebuilds the strip from the current list, tags each button with its item's
 * Id and wires onclick and ondbclick. IndexOfToolItem therefore finds a button only among those
 * created by the most recent read. Row, Index, X, Y and LVersion are only stored for callers.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ClassLibrary;

namespace VELLAVO.Class
{
   public   class ElementItems :List <ElementItem >
    {
        private ElementLabelType type = ElementLabelType.eltNull;
        private LabelVersion lversion = LabelVersion.lvM3Label;
        private string caption = "";
        /// <summary>
        /// One strip object is reused across ToolBar reads; its items are replaced, never the strip
        /// itself.
        /// </summary>
        private ToolStrip toolbar = new ToolStrip ();

        private int row = 0;
        private int  index=0;


        private int x = 0;
        private int y = 0;
        public int Y { get { return y; } set { y = value; } }
        public int X { get { return x; } set { x = value; } }
        public LabelVersion LVersion { get { return lversion; } set { lversion = value; } }
        public int Row { get { return row; } set { row = value; } }
        public int Index { get { return index; } set { index = value; } }
        public  event EventHandler onclick;
        public event EventHandler ondbclick;
        public ToolStripItem IndexOfToolItem(int id)
        {
            for (int i = 0; i < toolbar.Items.Count; i++)
            {
                // Untagged items are skipped, and tags are compared as strings, so an Id of 12
                // matches a button whose Tag prints as "12".
                if (toolbar.Items[i].Tag == null) continue;
                if (toolbar.Items[i].Tag.ToString() == id.ToString())
                {
                    return toolbar.Items [i];
                }
            }
            return null;
        }
        public ElementItem IndexOfItem(int id)
        {
            // Returns the first item with the id, so on duplicate ids later items are never found;
            // null when none match.
            for (int i = 0; i < this.Count; i++)
            {
                if (this[i].Id  == id)
                {
                    return this[i];
                }
            }
            return null;
        }
        public ToolStrip ToolBar
        {
            get
            {
                toolbar.Items.Clear();
                toolbar.Name = type.ToString();
                for (int i = 0; i < Count; i++)
                {
                    if (!this[i].Visible) continue;
                    ToolStripItem bt = toolbar.Items.Add(this[i].Caption );
                    bt.Tag = this[i].Id;
                    // The handlers are attached as they are at this moment; a subscriber added to
                    // onclick later reaches buttons only after the next ToolBar read.
                    bt.Click += onclick;
                    // ToolStripItem ignores double-clicks unless DoubleClickEnabled is set, so it
                    // is turned on only when a handler exists.
                    if (ondbclick != null)
                    { bt.DoubleClick += ondbclick; bt.DoubleClickEnabled = true; }
                }
                return toolbar;
            }
        }
        public ElementLabelType Type { get { return type; } }
        public string Caption { get { return caption; } set { caption = value; } }
        public ElementItems(ElementLabelType mode,string cap,int irow,int idx)
        {
            row = irow ;
            index = idx;
            type = mode;
            caption = cap ;
        }
        /// <summary>
        /// Applies the same print-unit, time and date options to every item already in the list;
        /// items added later keep their defaults.
        /// </summary>
        public void InitProperty(bool uprint,TimeFormatOption tftime,DateFormatOption dfdate)
        {
            for (int i = 0; i < this.Count; i++)
            {
                ElementItem oItem = this[i];
                oItem.PrintUnit = uprint;
                oItem.TimeFormat = tftime;
                oItem.DateFormat = dfdate;
            }
        }
        /// <summary>
        /// Builds and appends an item, returning it so the caller can set further options.
        /// </summary>
        public ElementItem Add(int n,int mode, int ptyid,string cap, string display,int value, PropertyPeriods Viss, bool mul,int w,int h,LabelDataOption ldop,bool visible)
        {
            ElementItem elo = new ElementItem(n, mode, ptyid, cap, display, value, w, h, mul, ldop ,visible,Viss);
            Add(elo);
            return elo;
        }

       
    }
}
