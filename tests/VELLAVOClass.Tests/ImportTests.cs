/*
 * Tests how FieldItems imports text and .TXP files into the PLU table, using conversion settings
 * stored in ConvertDataItem. Map writes the field rows of a setting, and FieldItems.LoadDb reads
 * them back by parent id. Import writes the file, runs ImportFormText and returns PLU as one
 * string, with rows joined by " / " and columns by "|". Each test starts with TestDb.Reset, so
 * settings and PLU rows from other tests do not carry over.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Npgsql;
using Xunit;
using static VELLAVO.Class.Tests.TestSetup;

namespace VELLAVO.Class.Tests
{
    public class ImportTests
    {
        // 转换设置 parent 的字段，每行：fieldname, exteriorfieldindex（文件第几列，0 不取）, expressions, fieldvalue, fieldtype
        static void Map(int parent, params object[][] rows)
        {
            // Rows get their fieldindex in the order given, starting at 0.
            using (var conn = new NpgsqlConnection(TestDb.ConnectionString))
            {
                conn.Open();
                for (int i = 0; i < rows.Length; i++)
                    using (var cmd = new NpgsqlCommand("insert into ConvertDataItem (parentid,fieldindex,fieldname,exteriorfieldindex,expressions,fieldvalue,fieldtype) values (@p,@i,@n,@e,@x,@v,@t)", conn))
                    {
                        object[] r = rows[i];
                        // The ExpressionsOption is stored as its int value, and the other values
                        // are stored as given.
                        foreach (var (k, v) in new[] { ("p", (object)parent), ("i", i), ("n", r[0]), ("e", r[1]), ("x", (int)r[2]), ("v", r[3]), ("t", r[4]) })
                            cmd.Parameters.AddWithValue(k, v);
                        cmd.ExecuteNonQuery();
                    }
            }
        }

        /// <summary>
        /// Builds one row in Map's column order, with an empty value and eoNull by default.
        /// </summary>
        static object[] R(string name, int column, string type, string value = "", ExpressionsOption e = ExpressionsOption.eoNull) =>
            new object[] { name, column, e, value, type };

        // 导入文件，返回 PLU 各行（按 PLUNO）
        static string Import(FieldItems f, string file, string text, string sql = "pluno,name,unitprice,weightunit,packdate")
        {
            File.WriteAllText(file, text);
            f.ImportFormText(file);
            // Ordering string_agg by pluno makes the result independent of insert order, and
            // concat_ws skips null columns.
            return new DbClass().GetStr("select string_agg(concat_ws('|'," + sql + "), ' / ' order by pluno) from PLU");
        }

        [Fact]
        public void LoadDbReadsOneConversionsFieldsAndATablesColumns() => OutputDir.Run(GetType(), nameof(LoadDbBody));

        internal void LoadDbBody()
        {
            TestDb.Reset();
            Map(1, R("pluno", 1, "System.Int64"), R("unitprice", 3, "System.Double", "0.00", ExpressionsOption.eoExpressionsRide));
            Map(2, R("name", 2, "System.String"));
            var f = new FieldItems();
            f.LoadDb(2);
            // Loading parent 1 after parent 2 replaces the list, so only parent 1's two fields
            // remain.
            f.LoadDb(1);
            Assert.Equal(new[] { "pluno", "unitprice" }, f.Select(x => x.FieldName));
            // IndexOf takes a position in the list, so 2 is past the end and gives null.
            var p = f.IndexOf(1);
            Assert.Equal((3, ExpressionsOption.eoExpressionsRide, "0.00", "System.Double"), (p.ExteriorFieldIndex, p.Expressions, p.FieldValue, p.FieldType));
            Assert.Null(f.IndexOf(2));

            var t = new FieldItems();
            // Loaded from a DataTable, the fields are its columns, each with its name and .NET
            // type.
            t.LoadDb(new DbClass().ReadRows(new DataTable(), "select * from PLU"));
            Assert.Equal(("pluno", "System.Int64"), (t.IndexOf(0).FieldName, t.IndexOf(0).FieldType));
            Assert.Equal(("unitprice", "System.Double"), (t.IndexOf(4).FieldName, t.IndexOf(4).FieldType));
            Assert.Equal(("packdate", "System.DateTime"), (t.IndexOf(8).FieldName, t.IndexOf(8).FieldType));
        }

        // 文本文件：跳过表头，按分隔符取列；配料、促销信息另存；重量单位按名称换成编号；日期取设置值
        [Fact]
        public void TextFileGoesIntoPluWithIngredientsAndSaleMessages() => OutputDir.Run(GetType(), nameof(TextBody));

        internal void TextBody()
        {
            TestDb.Reset();
            Map(1, R("pluno", 1, "System.Int64"), R("name", 2, "System.String"), R("unitprice", 3, "System.Double"),
                R("weightunit", 4, "System.Int64"), R("ingredientsno", 5, "System.String"), R("salemsg", 6, "System.String"),
                R("packdate", 0, "System.DateTime", "2025-03-07 08:05"));
            // Fields are split at semicolons, and the one header line is skipped.
            var f = new FieldItems { SplitterChar = ';', HeaderLines = 1 };
            f.LoadDb(1);
            var seen = new List<(int, int)>();
            // The handler gets the current position and the count, and c is a cancel flag.
            f.OnPosition += (int p, int n, ref bool c) => seen.Add((p, n));
            // LB becomes unit 3, 12.50 comes back as 12.5, and packdate takes the set value
            // because its column is 0.
            Assert.Equal("1|Apple|12.5|3|2025-03-07 08:05:00 / 2|Pear|3.2|4|2025-03-07 08:05:00", Import(f, "import.txt",
                "PLU;Name;Price;Unit;Ingredients;Message;\r\n1;Apple;12.50;LB;sugar, salt;Fresh today;\r\n2;Pear;3.20;4;water;Sale;\r\n"));
            // Only the two data rows are reported, as positions 2 and 3 of 4.
            Assert.Equal(new[] { (2, 4), (3, 4) }, seen);
            var db = new DbClass();
            // The comma in "sugar, salt" is dropped, and totallen 10 is the length of the stored
            // text.
            Assert.Equal("1|1|10|sugar salt", db.GetStr("select concat_ws('|',llfcode,line,totallen,msg) from Ingredients order by llfcode"));
            // "Fresh today" is 11 characters on one line.
            Assert.Equal("1|1|11|Fresh today", db.GetStr("select concat_ws('|',llfcode,lines,totallen,caption) from SaleMessage order by llfcode"));

            // 只以换行分行、末列后没有分隔符的文件：各行照样导入，末列也取到；空的数值列为 0
            f.LoadDb(1);
            // After the second import, PLU and SaleMessage hold only its own rows. Kiwi's empty
            // price and unit become 0.
            Assert.Equal("3|Plum|1|4|2025-03-07 08:05:00 / 4|Kiwi|0|0|2025-03-07 08:05:00", Import(f, "import.txt",
                "PLU;Name;Price;Unit;Ingredients;Message\n3;Plum;1.00;4;water;Ripe\n4;Kiwi;;;x;y\n"));
            Assert.Equal("3|1|4|Ripe", db.GetStr("select concat_ws('|',llfcode,lines,totallen,caption) from SaleMessage order by llfcode"));
        }

        // .TXP：旧格式定宽记录，价格以分计；OnPosition 取消后停止导入，已导入的行保留
        [Fact]
        public void TxpFileInTheOldFixedWidthLayoutStopsWhenCancelled() => OutputDir.Run(GetType(), nameof(TxpBody));

        internal void TxpBody()
        {
            TestDb.Reset();
            Map(1, R("pluno", 1, "System.Int64"), R("name", 2, "System.String"), R("unitprice", 3, "System.Double"));
            // The .TXP extension selects the fixed-width layout, whatever the splitter is set to.
            var f = new FieldItems { SplitterChar = '\t' };
            f.LoadDb(1);
            // Setting c at the first report cancels the import after the first row.
            f.OnPosition += (int p, int n, ref bool c) => c = true;
            // Each record is the PLU right-aligned in 4 characters, the name in 37 and the price
            // in cents in 7. It is padded to 125 and ends with CRLF.
            Func<string, string, string, string> line = (no, name, price) => (no.PadLeft(4) + name.PadRight(37) + price.PadLeft(7)).PadRight(125) + "\r\n";
            // 1250 cents gives 12.5. The second record is not imported because of the cancel.
            Assert.Equal("12|Old apple|12.5", Import(f, "import.TXP", line("12", "Old apple", "1250") + line("13", "Old pear", "320"), "pluno,name,unitprice"));
        }

        // 导入中出错：显示出错的行，已导入的行回滚，导入前已有的行还在
        [Fact]
        public void AnErrorDuringTheImportRollsItBack() => OutputDir.Run(GetType(), nameof(ErrorBody));

        internal void ErrorBody()
        {
            TestDb.Reset();
            Map(1, R("pluno", 1, "System.Int64"));
            // Row 5 exists before the import and must survive the rollback.
            new DbClass().PostRows("insert into PLU (PLUNO) values (5)");
            var f = new FieldItems { SplitterChar = ';' };
            f.LoadDb(1);
            // Throwing when position 2 is reported makes the import fail after row 1 was written.
            f.OnPosition += (int p, int n, ref bool c) => { if (p == 2) throw new IOException("stop"); };
            string shown = null;
            // The error box is answered with OK, and its text is captured.
            AnswerMessageBox(DialogResult.OK, text => shown = text);
            // Row 1 is rolled back, which leaves only 5.
            Assert.Equal("5", Import(f, "error.txt", "1;\r\n2;\r\n", "pluno"));
            // The shown text is the exception message with the prefix [1].
            Assert.Equal("[1]stop", shown);
        }

        // 字段的表达式（减、除、加、乘）在导入时算出，没有表达式的字段照原样
        [Fact]
        public void ExpressionsOfTheFieldsAreWorkedOut() => OutputDir.Run(GetType(), nameof(ExpressionsBody));

        internal void ExpressionsBody()
        {
            TestDb.Reset();
            Map(1, R("pluno", 1, "System.Int64"), R("unitprice", 2, "System.Double", "", ExpressionsOption.eoExpressionsRide),
                R("department", 3, "System.Int64", "", ExpressionsOption.eoExpressionsPlus), R("shelftime", 4, "System.Int64", "", ExpressionsOption.eoExpressionsDecrease),
                R("lfcode", 5, "System.Int64", "", ExpressionsOption.eoExpressionsExcept), R("code", 6, "System.String"));
            var f = new FieldItems { SplitterChar = ';' };
            f.LoadDb(1);
            // Each expression is worked out: 2.5*4 = 10, 1+2 = 3, 10-3 = 7 and 9/3 = 3. code has
            // no expression, so "1+1" stays as text.
            Assert.Equal("7|10|3|7|3|1+1", Import(f, "expr.txt", "7;2.5*4;1+2;10-3;9/3;1+1;\r\n", "pluno,unitprice,department,shelftime,lfcode,code"));
        }
    }
}
