/*
 * Imports product records from delimited or fixed-width text files, or from the first sheet of an
 * Excel workbook, into the PLU, Ingredients and SaleMessage tables. The collection holds the
 * column mappings, loaded with LoadDb, and ImportFormText drives the run. It empties the three
 * tables inside a transaction, turns each source row into one separator-joined string and passes
 * it to one of the two ImportToData overloads. These fill each mapping's FieldValue, apply its
 * expression through ExpressionsManager, and build INSERT ... SELECT ... WHERE NOT EXISTS
 * statements, so a repeated key keeps only its first row. OnPosition reports progress and lets a
 * handler cancel.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;
using System.Collections.Generic;
using VELLAVO.Class;
using Microsoft.Office.Interop.Excel;
using System.IO;
using System.Text;
using System.Globalization;

namespace VELLAVO.Class
{
    /// <summary>
    /// Progress callback: position is the 1-based row just handled, total is the row count, and
    /// setting canel to true stops the import loop after this row.
    /// </summary>
    public delegate void OnEventPosition(int position,int total,ref bool canel);
    /// <summary>
    /// 转换设置-字段集合
    /// </summary>
    public class FieldItems:List<FieldItem>
    {
        /// <summary>
        /// One DbClass serves the whole collection: the transaction opened in ImportFormText runs
        /// on its DataLayer1, and every insert goes through its PostRow.
        /// </summary>
        DbClass db1 = new DbClass();
        /// <summary>
        /// Shared dispatcher that applies each field's expression once its value has been set for
        /// the current row.
        /// </summary>
        private ExpressionsManager em1 = new ExpressionsManager();

        /// <summary>
        /// Raised by ImportFormText once per handled row; with no subscriber the import runs with
        /// no progress reports and no way to cancel.
        /// </summary>
        public event OnEventPosition OnPosition = null;
        /// <summary>
        /// 数据库中的表述
        /// </summary>
        private int id = 0;
        private int db_type = 0;
        /// <summary>
        /// Character code of the column separator, cast to char for every split and join, so 9
        /// means tab and 44 means comma.
        /// </summary>
        private int splitterchar = 0;
        /// <summary>
        /// Number of leading lines the text import skips before it reads records.
        /// </summary>
        private int headerlines = 0;
        private string caption = "";
        private string ext = "";

        /// <summary>
        /// One-shot flag: when true, the next ImportFormText treats the input as fixed-width TXP
        /// data, and the method sets it back to false at the end.
        /// </summary>
        public bool oldDataTxt = false;
       
        public bool OldDataTxt
        {
            get
            {
                return this.oldDataTxt;
            }
            set
            {
                this.oldDataTxt = value;
            }
        }
        public string Ext
        {
            get
            {
                return this.ext;
            }
            set
            {
                this.ext = value;
            }
        }
        public string Caption
        {
            get
            {
                return this.caption;
            }
            set
            {
                this.caption = value;
            }
        }
        public int HeaderLines
        {
            get
            {
                return this.headerlines;
            }
            set
            {
                this.headerlines = value;
            }
        }
        public int SplitterChar
        {
            get
            {
                return this.splitterchar;
            }
            set
            {
                this.splitterchar = value;
            }
        }
        public int Id
        {
            get
            {
                return this.id;
            }
            set
            {
                this.id = value;
            }
        }
        public int Db_type
        {
            get
            {
                return this.db_type;
            }
            set
            {
                this.db_type = value;
            }
        }
        /// <summary>
        /// Appends a new mapping without checking for duplicates; IndexOf returns the first item
        /// with a given FieldIndex, so a repeated index hides later entries from it.
        /// </summary>
        public void AddFieldItem(int fieldindex, string fieldname, int exteriorfieldindex, string exteriorfieldname, ExpressionsOption expressions, string fieldvalue, string fieldtype)
        {
            FieldItem newitem = new FieldItem();
            newitem.FieldIndex = fieldindex;
            newitem.FieldName = fieldname;
            newitem.ExteriorFieldIndex = exteriorfieldindex;
            newitem.ExteriorFieldName = exteriorfieldname;
            newitem.Expressions = expressions;
            newitem.FieldValue = fieldvalue;
            newitem.FieldType = fieldtype;
            Add(newitem);
        }
        /// <summary>
        /// Linear search by FieldIndex, not by list position; returns the first match, or null when
        /// nothing matches.
        /// </summary>
        public FieldItem IndexOf(int FieldIndex)
        {
            int i;
            for (i = 0; i < Count; i++)
            {
                if (this[i].FieldIndex == FieldIndex)
                {
                    return this[i];
                }
            }
            return null;
        }
        /// <summary>
        /// 将excel连接成文本格式
        /// </summary>
        public void ImportFormText(string filename,   DataTypeOption ext = DataTypeOption.dtoText)
        {
            bool bCanel = false;
            // Set when the file name ends in TXP in any letter case, or when OldDataTxt was set
            // beforehand; a name shorter than three characters makes the Substring call throw.
            bool bOldData = false;
            //如果是TXP格式
            if (filename.Substring(filename.Length - 3, 3).ToUpper() == "TXP") bOldData = true;
            if (oldDataTxt) bOldData = true;


            switch (ext)
            {
                case DataTypeOption.dtoExcel:
                    {
                        //操作数据库
                        db1.DataLayer1.BeginTransaction();
                        // All three tables are emptied inside the transaction before any row is
                        // read, so an import replaces their contents rather than adding to them.
                        db1.PostRow("delete from PLU");
                        db1.PostRow("delete from Ingredients");
                        db1.PostRow("delete from SaleMessage");

                        try
                        {

                            // Unit captions and ids are loaded once per run and handed to every
                            // row for the WEIGHTUNIT lookup.
                            UnitWeightItems unitweight = new UnitWeightItems();
                            unitweight.Load();

                            // LoadDataFromExcel returns null on failure, which makes the next line
                            // throw and sends control to the catch below.
                            DataSet ds = LoadDataFromExcel(filename);
                            System.Data.DataTable dt = ds.Tables[0];
                            //获取表格列名
                            string fieldcaption = "";
                            // Captions are joined with the separator and keep a trailing one; the
                            // caption-based ImportToData splits this text back to match columns to
                            // mappings by name.
                            for (int i = 0; i < dt.Columns.Count; i++)
                            {
                                fieldcaption += dt.Columns[i].Caption + (char)splitterchar;
                            }

                            for (int rows = 0; rows < dt.Rows.Count; rows++)
                            {
                                string val = "";
                                for (int i = 0; i < dt.Columns.Count; i++)
                                {
                                    // Each cell is converted with ToString, so numbers and dates
                                    // arrive as text formatted by the current culture.
                                    val = val + dt.Rows[rows][i].ToString() + (char)splitterchar;
                                }
                                string[] vals = val.Split((char)splitterchar);
                                // Rows with an empty first column are skipped and do not raise
                                // OnPosition.
                                if (vals[0] == "") continue;

                                ImportToData(val, fieldcaption, bOldData, unitweight);

                                if (OnPosition != null)
                                {
                                    // Progress is reported for every processed row, whatever
                                    // ImportToData returned.
                                    OnPosition(rows + 1, dt.Rows.Count, ref bCanel);
                                    if (bCanel == true) break;
                                }

                            }

                        }
                        catch
                        {
                            // Any exception here ends the loop; the catch rolls back without
                            // showing the error.
                            db1.DataLayer1.RollbackTransaction();
                        }
                        finally
                        {
                            // The finally block runs on both paths: it calls CommitTransaction,
                            // then deletes rows whose key is 0.
                            db1.DataLayer1.CommitTransaction();
                            db1.PostRows("delete from PLU WHERE PLUNO=0");
                            db1.PostRows("delete from Ingredients WHERE llfcode=0");
                            db1.PostRows("delete from SaleMessage WHERE llfcode=0");
                        }
                        break;
                    }
                case DataTypeOption.dtoText:
                    {
                        // Read with the same Encoding.Default that ConvTxpStr uses to count field
                        // widths, so the byte offsets there refer to this text.
                        StreamReader reader = new StreamReader(filename, Encoding.Default);
                        try{
                        int lineindex = 0;

                        //读入所有记录

                        bCanel = false;
                        string text = reader.ReadToEnd();
                        // Splitting on all three line-end forms makes CRLF, CR and LF files behave
                        // alike. A trailing newline yields a final empty string, which the loop
                        // skips but which still counts in the total passed to OnPosition.
                        string[] vals = text.Split(new string[] { "\r\n", "\r", "\n" }, StringSplitOptions.None);

                        db1.DataLayer1.BeginTransaction();
                        db1.PostRow("delete from PLU");
                        db1.PostRow("delete from Ingredients");
                        db1.PostRow("delete from SaleMessage");

                        try
                        {
                            UnitWeightItems unitweight = new UnitWeightItems();
                            unitweight.Load();

                            // Starting at headerlines skips that many lines; with headerlines 2,
                            // the first record read is vals[2].
                            for (int rows = this.headerlines; rows < vals.Length; rows++)
                            {
                                lineindex = rows;
                                string val = vals[rows];
                                if (val.IndexOf('\n') >= 0) val = val.Substring(val.IndexOf('\n') + 1);
                                if (val == "") continue;

                                   
                                //判断是否导入
                                if (ImportToData(val, bOldData, unitweight) == 1)
                                {
                                    //调用事件
                                    if (OnPosition != null)
                                    {
                                        // Only rows where ImportToData returns 1 report progress,
                                        // so skipped, duplicate or failed rows pass silently;
                                        // position is the line number, not a count of imported
                                        // rows.
                                        OnPosition(rows + 1, vals.Length, ref bCanel);
                                        if (bCanel == true) break;
                                    }
                                }

                            }
                        }catch(Exception e)
                        {
                            // lineindex is the 0-based position in the split text, header lines
                            // included, of the row being handled when the exception occurred.
                            MessageBox.Show("[" + lineindex.ToString() +"]"+e.Message );
                            db1.DataLayer1.RollbackTransaction();
                        }
                        finally
                        {
                            db1.DataLayer1.CommitTransaction();
                            db1.PostRows("delete from PLU WHERE PLUNO=0");
                            db1.PostRows("delete from Ingredients WHERE llfcode=0");
                            db1.PostRows("delete from SaleMessage WHERE llfcode=0");
                        }
                        }finally
	                    {
                            // The reader stays open for the whole import and is disposed here even
                            // when reading or the database work throws.
                            if(reader!=null) reader.Dispose();
	                    }
                        break;
                          
                    }
            }
                //将字段分配完成之后，如果内容为导入的ole文件，文件导入数据库后将状态设置修改
            if(oldDataTxt)
            {
                // Clearing the flag makes the TXP override apply to one import only.
                oldDataTxt=false;
            }

        }
         
        /// <summary>
        /// Builds one mapping per column, with FieldIndex set to the column position, no source
        /// column and no expression. FieldType gets the full .NET type name, e.g. System.Int64,
        /// which is the text the importers switch on.
        /// </summary>
        public void LoadDb(System.Data.DataTable dt)
        {
            int i;
            for (i = 0; i < dt.Columns.Count; i++)
            {
                string name = dt.Columns[i].ToString();
                AddFieldItem(i, name, 0, "", ExpressionsOption.eoNull, "", dt.Columns[i].DataType.ToString());
            }

        }
        /// <summary>
        /// Replaces the current mappings with the ConvertDataItem rows whose parentid equals id;
        /// ExteriorFieldName is not read from them and is left empty.
        /// </summary>
        public void LoadDb(int id)
        {
            Clear();
           
            //读入转换文本数据
            System.Data.DataTable dt = new System.Data.DataTable();

            dt = db1.ReadRows(dt, "select * from ConvertDataItem where parentid = " + id.ToString());

            int ri = 0;
            for (ri = 0; ri < dt.Rows.Count; ri++)
            {
                System.Data.DataRow dr = dt.Rows[ri];
                // The numeric columns go through Convert.ToInt32, so a non-numeric value throws
                // and stops the load part-way, after Clear has already run.
                AddFieldItem(Convert.ToInt32(dr["fieldindex"].ToString()),
                dr["fieldname"].ToString(),
                Convert.ToInt32(dr["exteriorfieldindex"].ToString()),
                "",
                (ExpressionsOption)Convert.ToInt32(dr["expressions"].ToString()),
                dr["fieldvalue"].ToString(),
                dr["fieldtype"].ToString());
            }
        }
        //数据处理过程
        private string ConvTxpStr(string valStr)
        {
            // A line that holds a tab or comma after its first character counts as delimited and
            // is returned unchanged; a line whose only separator is at position 0 is still cut
            // into fixed widths.
            if (valStr.IndexOf("\t") > 0) return valStr;
            if (valStr.IndexOf(",") > 0) return valStr;

            // The widths add up to 125 bytes across 18 fields. Bytes past the end of the line are
            // filled with spaces, so a short line yields empty trailing fields after Trim.
            int[] iLen = {  4, //common.tplu_idx
                            37, //common.tplu_name
                            7, //common.tplu_maxlen
                            11, //common.tplu_kind
                            3, //common.tplu_bestTime
                            9, //common.tplu_bestIdx
                            2, //common.tplu_medicalPeriod
                            3, //common.tplu_cookingMode
                            7, //common.tplu_temperature
                            4, //common.tplu_ovenMode
                            2, //common.tplu_count
                            7, //common.tplu_humidifierOn
                            3, //common.tplu_humidity
                            4, //common.tplu_souder
                            4, //common.tplu_centigrade
                            10, //common.tplu_sex
                            4,//common.tplu_saleMsg
                            4 //common.TPLU_SIZE
                        };
            StringBuilder valSB = new StringBuilder();
            string tmp;
            int ci = 0;

            // Widths are counted in bytes of Encoding.Default, so a multi-byte character takes
            // more than one position.
            byte[] valbyte = Encoding.Default.GetBytes(valStr);

            for (int fieldIndex = 0; fieldIndex < iLen.Length; fieldIndex++)
            {
                int fLen = iLen[fieldIndex];
                byte[] fByte = new byte[fLen];
                for (int fi = 0; fi < fLen; fi++)
                {
                    fByte[fi] = ci + fi < valbyte.Length ? valbyte[ci + fi] : (byte)' ';
                }
                ci = ci + fLen;
                // Each slice is decoded and trimmed, e.g. the 4-byte slice "12  " becomes "12".
                tmp = Encoding.Default.GetString(fByte).Trim();
                valSB.Append(tmp);
                valSB.Append((char)9);
            }

            // Fields are joined with tab (character 9) and the last tab is removed, so the
            // caller's split on splitterchar lines up with these fields only when splitterchar is
            // 9.
            return valSB.ToString().Substring(0, valSB.ToString().Length - 1);

        }

        //数据库导入
        private int ImportToData(string val, bool bOldData,UnitWeightItems unitweight)
        {
            // Returns the PostRow result for the PLU insert, or 0 when any step throws, such as a
            // non-numeric value reaching FormatSqlNumber or Convert.ToDecimal.
            try{
            string insertSQL = "insert into PLU (";
            string value = val;
            if (bOldData)
            {
                value = ConvTxpStr(val);//txp文件先转换成文本类型后再进行后面的处理。
            }

            string[] vals = value.Split((char)splitterchar);
            //设置时间，日期和表达式
            int i = 0;
            // The loop updates the collection's own mapping items, so FieldValue carries over
            // between rows: an unmapped field keeps its configured or last value, and its
            // expression runs again on every row.
            while (i < this.Count)
            {
                FieldItem item = this[i];
                
                //数据类型int 时间字段转换
                switch (item.FieldType.Trim())
                {
                    // Blank values get type defaults before the source column is read: 0 for the
                    // integer names and 0.00 for System.Double, while System.String stays blank.
                    // The mapped value below can replace them.
                    case "System.Integer":
                        if (item.FieldValue.Trim() == "") item.FieldValue = "0";
                        break;
                    case "System.Int64":
                        if (item.FieldValue.Trim() == "") item.FieldValue = "0";
                        break;
                    case "System.String":
                        //导入后进行特别的转换
                        if (item.FieldValue.Trim() == "") item.FieldValue = "";
                        break;
                    case "System.Double":
                        if (item.FieldValue.Trim() == "") item.FieldValue = "0.00";

                        break;
                    case "System.DateTime":
                        DateTime aDateTime = new DateTime();
                        
                        // A value that Convert.ToDateTime cannot parse, including an empty one, is
                        // replaced by the current time.
                        try{
                        aDateTime=Convert.ToDateTime(item.FieldValue);
                        }catch
                        {
                            aDateTime = System.DateTime.Now;
                        }

                        // Written as a four-digit year, then two-digit month and day separated by
                        // commas, then a space and HH:mm. DateTime fields then skip column mapping
                        // and expressions through the continue below.
                        item.FieldValue = String.Format("{0,4:0000}", aDateTime.Year.ToString())
                        + "," + String.Format("{0,2:00}", aDateTime.Month)
                        + "," + String.Format("{0,2:00}", aDateTime.Day)
                        + " " + String.Format("{0,2:00}", aDateTime.Hour)
                        + ":" + String.Format("{0,2:00}", aDateTime.Minute);
                        i++;
                        continue;
                    default:
                        break;
                }

                // ExteriorFieldIndex is 1-based: 3 reads vals[2], and 0 leaves the field unmapped.
                // An index past the end of the row also leaves the value unchanged.
                if (item.ExteriorFieldIndex > 0)
                {
                    if (item.ExteriorFieldIndex <= vals.Length)
                    {
                        string columnvalue = vals[item.ExteriorFieldIndex - 1];
                        // A blank cell keeps a current value of "0". Otherwise the cell is stored
                        // as it is, except that a blank cell gives "0" to a non-string field; e.g.
                        // a blank cell for a String field set to "abc" makes it empty.
                        if (columnvalue.Trim() != "" || item.FieldValue!="0")
                        {
                            item.FieldValue = columnvalue.Trim() == "" && item.FieldType.Trim() != "System.String" ? "0" : columnvalue;
                        }
                    }
                }
                // Expressions run after mapping, on the value this row will insert.
                em1.Execute(item);
                i++;
            } 

            // indexfield is the position of the last field named PLUNO, or 0 when there is none.
            // Its value keys the duplicate checks and the Ingredients and SaleMessage rows.
            int indexfield=0;
            for (i = 0; i < this.Count; i++)
            {
                insertSQL = insertSQL + this[i].FieldName + ",";
                if (this[i].FieldName.Trim().ToUpper() == "PLUNO") indexfield = i;
            }
            // Drops the trailing comma and switches to INSERT ... SELECT, so a WHERE NOT EXISTS
            // clause can be attached at the end.
            insertSQL = insertSQL.Substring(0, insertSQL.Length - 1) + ") SELECT ";
            for (i = 0; i < this.Count; i++)
            {
                FieldItem item = this[i];
                // An INGREDIENTSNO field also writes a separate Ingredients row keyed by the PLU
                // number. Commas and apostrophes are stripped, line is the number of \n-separated
                // lines and totallen the character count, e.g. "a\nbc" gives 2 and 4.
                if (item.FieldName.Trim().ToUpper() == "INGREDIENTSNO")
                {
                    string msgstr = item.FieldValue.Trim();
                    msgstr = msgstr.Replace(",", "");
                    msgstr = msgstr.Replace("'", "");
                    string sqlstr = "insert into Ingredients (llfcode,line,totallen,Msg,id) Select ";
                    sqlstr = sqlstr + Pub.QuotedStr(this[indexfield].FieldValue) + "," + Convert.ToString(msgstr.Split('\n').Length) + ",";
                    sqlstr = sqlstr + Convert.ToString(msgstr.Length) + "," + Pub.QuotedStr(msgstr) + ",0 WHERE NOT EXISTS(SELECT * FROM Ingredients WHERE llfcode=" + FormatSqlNumber(this[indexfield].FieldValue) + ")";
                    // A failed side insert is ignored so the PLU insert is still tried. Side rows
                    // are posted before that insert, so they stay even if it later fails or is
                    // skipped as a duplicate.
                    try
                    {
                        db1.PostRow(sqlstr);
                    }
                    catch
                    {
                    }
                }
                //导入感性ID
                if (item.FieldName.Trim().ToUpper() == "SALEMSG")
                {
                    // SALEMSG follows the same pattern into SaleMessage, with the same cleaning,
                    // counts and llfcode duplicate guard.
                    string msgstr = item.FieldValue.Trim();
                    msgstr = msgstr.Replace(",", "");
                    msgstr = msgstr.Replace("'", "");
                    string sqlstr = "insert into SaleMessage (llfcode,lines,totallen,caption,idx) Select ";
                    sqlstr = sqlstr + Pub.QuotedStr(this[indexfield].FieldValue) + "," + Convert.ToString(msgstr.Split('\n').Length) + ",";
                    sqlstr = sqlstr + Convert.ToString(msgstr.Length) + "," + Pub.QuotedStr(msgstr) + ",0 WHERE NOT EXISTS(SELECT * FROM SaleMessage WHERE llfcode=" + FormatSqlNumber(this[indexfield].FieldValue) + ")";
                    try
                    {
                        db1.PostRow(sqlstr);
                    }
                    catch
                    {

                    }

                }
                // Only these four type names add a value here, while the column list above names
                // every field, so the two lists match only when each mapping has one of these
                // types.
                switch (item.FieldType.Trim())
                {
                    case "System.Int64":
                    case "System.Double":

                        if (item.FieldName.Trim().ToUpper() == "UNITPRICE")
                        {
                            if (bOldData)
                            {
                                // TXP prices are read as hundredths: "1250" becomes 12.5. The
                                // comma replace turns a culture-specific decimal comma into a
                                // point.
                                decimal price = Convert.ToDecimal(item.FieldValue) / 100;
                                insertSQL = insertSQL + price.ToString().Replace(",", ".") + ",";
                            }
                            else
                            {
                                insertSQL = insertSQL + FormatSqlNumber(item.FieldValue) + ",";
                            }
                        }
                        else if (item.FieldName.Trim().ToUpper() == "WEIGHTUNIT")
                        {
                            //后面有个字符，如0C,0F什么的从中取出重量单位
                            int tmpindex=0;
                               // A single hex digit is turned into its decimal value, e.g. "c"
                               // becomes "12"; any other value passes through unchanged.
                               switch (item.FieldValue)
                               {
                                   case "0":
                                   case "1":
                                   case "2":
                                   case "3":
                                   case "4":
                                   case "5":
                                   case "6":
                                   case "7":
                                   case "8":
                                   case "9":
                                       break;
                                   case "A":
                                   case "a":
                                       item.FieldValue = "10";
                                       break;
                                   case "B":
                                   case "b":
                                       item.FieldValue = "11";
                                       break;
                                   case "C":
                                   case "c":
                                       item.FieldValue = "12";
                                       break;
                                   case "D":
                                   case "d":
                                       item.FieldValue = "13";
                                       break;
                                   case "E":
                                   case "e":
                                       item.FieldValue = "14";
                                       break;
                                   case "F":
                                   case "f":
                                       item.FieldValue = "15";
                                       break;
                               }
                            
                            // The value is then matched to a unit caption, ignoring case, and that
                            // unit's Id is inserted in its place. With no match the loop ends with
                            // tmpindex equal to Count, and the value itself is inserted as a
                            // number.
                            for (tmpindex = 0; tmpindex <unitweight.Count; tmpindex++)
                            {
                                if (unitweight[tmpindex].Caption.ToUpper() == item.FieldValue.ToUpper())
                                {
                                    insertSQL = insertSQL + unitweight[tmpindex].Id.ToString().Replace(",", ".") + ",";
                                    break;
                                }
                            }
                            
                            if (tmpindex >= unitweight.Count) insertSQL = insertSQL + FormatSqlNumber(item.FieldValue) + ",";
                        }

                        else
                        {
                            insertSQL = insertSQL + FormatSqlNumber(item.FieldValue) + ",";
                        }
                       
                        break;
                    case "System.String":
                    case "System.DateTime":

                        // DateTime values go in as the quoted text built above, not as a typed
                        // date.
                        insertSQL = insertSQL + Pub.QuotedStr(item.FieldValue.Trim())+ ",";
                        break;
                }
            }
            // The NOT EXISTS guard makes a repeated PLUNO keep its first row; PostRow's result
            // becomes the return value, which the text import compares with 1.
            insertSQL = insertSQL.Substring(0, insertSQL.Length - 1) + " WHERE NOT EXISTS(SELECT * FROM PLU WHERE PLUNO =" + FormatSqlNumber(this[indexfield].FieldValue) + ")";
            
            return  db1.PostRow(insertSQL);
        }
            catch(Exception ee)
        {

            return 0;
        }
        }


        //数据库导入
        private int ImportToData(string val, string fieldcaption, bool bOldData,UnitWeightItems unitweight1)
        {
            // Handles Excel rows: mappings are matched to source columns by caption name rather
            // than by ExteriorFieldIndex, and values go into a new FieldItems, so the configured
            // items are left unchanged between rows.
            try
            {
                FieldItems fileds = new FieldItems();
                string insertSQL = "insert into PLU (";


                string value = val;

                string fcaption = fieldcaption;

                

                if (bOldData)
                {
                    fieldcaption = ConvTxpStr(fieldcaption);//txp文件先转换成文本类型后再进行后面的处理。
                    value = ConvTxpStr(val);//将文本值带入新填加的字段
                }
                string[] fieldcaptions = fcaption.Split((char)splitterchar);
                string[] vals = value.Split((char)splitterchar);

                //设置时间，日期和表达式
                int i;
                int j;
                // Each caption is compared, ignoring case, to the trimmed mapping names. The first
                // match is copied with FieldIndex and ExteriorFieldIndex both set to the caption's
                // position, and unmatched captions are dropped, so fileds follows sheet column
                // order.
                for (i = 0;  i< fieldcaptions.Length; i++)
                {
                    for (j = 0;j < this.Count; j++)
                    {
                        FieldItem item1 = this[j];
                        if (item1.FieldName.Trim().ToUpper() == fieldcaptions[i].ToUpper())
                        {
                            fileds.AddFieldItem(i, item1.FieldName, i, this[j].ExteriorFieldName, this[j].Expressions,
                                this[j].FieldValue,this[j].FieldType);
                            break;
                        }
                    }
                }




                int index = 0;
                i = 0;
                // index walks the row's columns while i walks fileds. A column whose caption
                // matches the current field supplies its value, and a non-matching column is
                // skipped without advancing i; e.g. with captions PLUNO, Note, Name and fields
                // PLUNO, Name, column 1 is passed over.
                while (i < fileds.Count)
                { 
                    FieldItem item = fileds[i];
                    //判断没有分配的值替换成完整的值
                    if (item.ExteriorFieldIndex < vals.Length)
                    {
                        if (index < vals.Length)
                        {
                            if (fieldcaptions[index].ToUpper() == item.FieldName.ToUpper())
                            {
                                item.FieldValue = vals[index];
                                index = index + 1 ;
                            }
                            else  //如果不相同跳到下一个值并继续判断
                            {
                                index = index + 1;
                                continue; //continue是终止本次循环，并进入下一次循环。跳出本次循环进行下一次循环。
                            }
                        }
                     
                        else
                        {
                            // Fields left after the columns run out get an empty value, which the
                            // type defaults below turn into 0 or 0.00.
                            item.FieldValue = "";

                        }
                    }
                    // Here the expression runs before the blank defaults and date formatting, the
                    // reverse of the order in the text import.
                    em1.Execute(item);
                    //数据类型int 时间字段转换
                    switch (item.FieldType.Trim())
                    {
                        case "System.Integer":
                            if (item.FieldValue.Trim() == "") item.FieldValue = "0";
                            break;
                        case "System.Int64":
                            if (item.FieldValue.Trim() == "") item.FieldValue = "0";
                            break;
                        case "System.String":

                          
                            if (item.FieldValue.Trim() == "") item.FieldValue = "";
                            break;
                        case "System.Double":
                            if (item.FieldValue.Trim() == "") item.FieldValue = "0.00";

                            break;
                        case "System.DateTime":
                            DateTime aDateTime = new DateTime();

                            // Dates read from the sheet get the same comma-and-colon format as in
                            // the text import, and text that cannot be parsed becomes the current
                            // time.
                            try
                            {
                                aDateTime = Convert.ToDateTime(item.FieldValue);
                            }
                            catch
                            {
                                aDateTime = System.DateTime.Now;
                            }

                            item.FieldValue = String.Format("{0,4:0000}", aDateTime.Year.ToString())
                            + "," + String.Format("{0,2:00}", aDateTime.Month)
                            + "," + String.Format("{0,2:00}", aDateTime.Day)
                            + " " + String.Format("{0,2:00}", aDateTime.Hour)
                            + ":" + String.Format("{0,2:00}", aDateTime.Minute);
                            break;
                        default:
                          
                            break;


                    }

                    i++;
                }
                int indexfield = 0;
                for (i = 0; i < fileds.Count; i++)
                {
                    insertSQL = insertSQL + fileds[i].FieldName + ",";
                    if (fileds[i].FieldName.Trim().ToUpper() == "PLUNO") indexfield = i;
                }
                insertSQL = insertSQL.Substring(0, insertSQL.Length - 1) + ") SELECT ";
                for (i = 0; i < fileds.Count; i++)
                {
                    FieldItem item = fileds[i];
                    if (item.FieldName.Trim().ToUpper() == "INGREDIENTSNO")
                    {
                        string msgstr = item.FieldValue.Trim();
                        msgstr = msgstr.Replace(",", "");
                        msgstr = msgstr.Replace("'", "");
                        string sqlstr = "insert into Ingredients (llfcode,line,totallen,Msg,id) Select ";
                        sqlstr = sqlstr + Pub.QuotedStr(fileds[indexfield].FieldValue) + "," + Convert.ToString(msgstr.Split('\n').Length) + ",";
                        sqlstr = sqlstr + Convert.ToString(msgstr.Length) + "," + Pub.QuotedStr(msgstr) + ",0 WHERE NOT EXISTS(SELECT * FROM Ingredients WHERE llfcode=" + FormatSqlNumber(fileds[indexfield].FieldValue) + ")";
                        
                        try
                        {
                            db1.PostRow(sqlstr);
                        }
                        catch
                        {
                        }
                    }
                    //导入感性ID
                    if (item.FieldName.Trim().ToUpper() == "SALEMSG")
                    {
                        string msgstr = item.FieldValue.Trim();
                        msgstr = msgstr.Replace(",", "");
                        msgstr = msgstr.Replace("'", "");
                        string sqlstr = "insert into SaleMessage (llfcode,lines,totallen,caption,idx) Select ";
                        sqlstr = sqlstr + Pub.QuotedStr(fileds[indexfield].FieldValue) + "," + Convert.ToString(msgstr.Split('\n').Length) + ",";
                        sqlstr = sqlstr + Convert.ToString(msgstr.Length) + "," + Pub.QuotedStr(msgstr) + ",0 WHERE NOT EXISTS(SELECT * FROM SaleMessage WHERE llfcode=" + FormatSqlNumber(fileds[indexfield].FieldValue) + ")";
                        try
                        {
                            db1.PostRow(sqlstr);
                        }
                        catch
                        {

                        }
                    }
                    switch (item.FieldType.Trim())
                    {
                        case "System.Int64":
                        case "System.Double":

                            if (item.FieldName.Trim().ToUpper() == "UNITPRICE")
                            {
                                if (bOldData)
                                {
                                    decimal price = Convert.ToDecimal(item.FieldValue) / 100;
                                    insertSQL = insertSQL + price.ToString().Replace(",", ".") + ",";
                                }
                                else
                                {
                                    insertSQL = insertSQL + FormatSqlNumber(item.FieldValue) + ",";
                                }
                            }
                            else if (item.FieldName.Trim().ToUpper() == "WEIGHTUNIT")
                            {
                                //解决单位问题为unitweight表的ID
                                int tmpindex=0;

                                // Unlike the text import, hex digits are not converted first: the
                                // cell text is matched directly against unit captions.
                                for (tmpindex = 0; tmpindex < unitweight1.Count; tmpindex++)
                                {
                                    
                                    if (unitweight1[tmpindex].Caption.ToUpper() == item.FieldValue.ToUpper())
                                    {
                                        insertSQL = insertSQL + unitweight1[tmpindex].Id.ToString().Replace(",", ".") + ",";
                                        break;
                                    }
                                }
                                if (tmpindex >= unitweight1.Count) insertSQL = insertSQL + FormatSqlNumber(item.FieldValue) + ",";
                            }
                            else
                            {
                                insertSQL = insertSQL + FormatSqlNumber(item.FieldValue) + ",";
                            }
                            break;
                        case "System.String":
                        case "System.DateTime":

                            insertSQL = insertSQL + Pub.QuotedStr(item.FieldValue.Trim()) + ",";
                            break;
                    }
                }
                // Same duplicate guard as the text import; the Excel loop in ImportFormText does
                // not use the return value.
                insertSQL = insertSQL.Substring(0, insertSQL.Length - 1) + " WHERE NOT EXISTS(SELECT * FROM PLU WHERE PLUNO =" + FormatSqlNumber(fileds[indexfield].FieldValue) + ")";

                return db1.PostRow(insertSQL);
            }
            catch (Exception ee)
            {

                // Any exception returns 0, and ImportFormText carries on with the next row.
                return 0;
            }
        }
        /// <summary>
        /// Normalises a number for SQL text: commas become points and the value is parsed with the
        /// invariant culture, so "1,5" and "1.5" both give "1.5", and "1e3" gives "1000". A grouped
        /// value such as "1.234,5", an empty string or any non-number throws FormatException, which
        /// the importers' catch turns into a return of 0.
        /// </summary>
        private static string FormatSqlNumber(string value)
        {
            decimal number = decimal.Parse(value.Trim().Replace(",", "."), NumberStyles.Float, CultureInfo.InvariantCulture);
            return number.ToString(CultureInfo.InvariantCulture);
        }
        /// <summary>
        /// Excel is started only to read the first worksheet's name (Sheets is 1-based). The
        /// workbook is closed and Excel quit before the data is read through OLE DB with a [name$]
        /// query.
        /// </summary>
        private DataSet LoadDataFromExcel(string filePath)
        {
            try
            {
                Microsoft.Office.Interop.Excel.Application App;
                Workbook book;
                Worksheet sheet;
                string sheettable;
                App = new Microsoft.Office.Interop.Excel.Application();
                if (App == null)
                {
                    return null;
                }
                App.Visible = false;

                book = App.Workbooks.Open(filePath, 
                    Type.Missing, Type.Missing,
                    Type.Missing, Type.Missing, Type.Missing,
                    Type.Missing, Type.Missing, Type.Missing,
                    Type.Missing, Type.Missing, Type.Missing,
                    Type.Missing, Type.Missing, Type.Missing);

                sheet = book.Sheets[1];
                sheettable = sheet.Name;

                book.Close(Type.Missing, Type.Missing, Type.Missing);
                App.Quit();
                App = null;
                OleDbConnection _conn;
                string connectionString;
                // .xlsx files use the ACE provider with the first row as column names. Other files
                // use Jet with HDR=False, which makes the provider name the columns F1, F2 and so
                // on, and IMEX=1 to read mixed columns as text.
                if (System.IO.Path.GetExtension(filePath).ToUpper() == ".XLSX")
                    connectionString = "Provider=Microsoft.ACE.OLEDB.12.0;Data Source=" + filePath + ";Extended Properties=\"Excel 12.0;HDR=YES\"";
                else
                     connectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + filePath + ";Extended Properties='Excel 8.0;HDR=False;IMEX=1'";
                
                _conn = new OleDbConnection(connectionString);
                try
                {

                    _conn.Open();
                }
                catch
                {
                    // If the first provider cannot open the file, the ACE provider is tried; if
                    // that also fails, the error is shown and null is returned.
                    connectionString ="Provider=Microsoft.ACE.OLEDB.12.0;Data Source=" + filePath + ";Extended Properties=\"Excel 12.0;HDR=YES\"";
                    _conn = new OleDbConnection(connectionString);
                    try
                    {
                    _conn.Open();
                    }catch(Exception ee)
                    {
                        MessageBox.Show(ee.Message);
                        return null;
                    }
                }

                string sqlquery = "SELECT * FROM  [" + sheettable + "$]";
                OleDbDataAdapter adapter = new OleDbDataAdapter(sqlquery, _conn);

                DataSet ds = new DataSet();
                try
                {
                    // The connection is closed even when Fill throws; the exception then reaches
                    // the outer catch, which shows it and returns null.
                    adapter.Fill(ds, sheettable);
                }
                finally
                {
                    _conn.Close();
                }
                return ds;
            }
            catch (Exception e)
            {
                MessageBox.Show("Data bind Excel fail!fail reason：" + e.Message, "Error Information", MessageBoxButtons.OK, MessageBoxIcon.Information);

                return null;
            } 
        }

 

    }

    
}
