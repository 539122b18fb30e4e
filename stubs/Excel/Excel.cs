// Stands in for Microsoft.Office.Interop.Excel, the automation of the Excel program (not to be had here).
// A plain stand-in with the calls FieldItems.LoadDataFromExcel makes: no Excel is started; opening a
// workbook reads it with ExcelDataReader, which gives the names of its sheets.
using System;
using System.Collections.Generic;
using System.IO;
using ExcelDataReader;

namespace Microsoft.Office.Interop.Excel
{
    public class Application
    {
        private readonly Workbooks workbooks = new Workbooks();

        public bool Visible { get; set; }

        public Workbooks Workbooks
        {
            get { return workbooks; }
        }

        public void Quit()
        {
        }
    }

    public class Workbooks
    {
        public Workbook Open(string Filename, object UpdateLinks, object ReadOnly, object Format, object Password,
            object WriteResPassword, object IgnoreReadOnlyRecommended, object Origin, object Delimiter, object Editable,
            object Notify, object Converter, object AddToMru, object Local, object CorruptLoad)
        {
            return new Workbook(Filename);
        }
    }

    public class Workbook
    {
        private readonly Sheets sheets = new Sheets();

        internal Workbook(string filename)
        {
            using (FileStream stream = File.Open(filename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (IExcelDataReader reader = ExcelReaderFactory.CreateReader(stream))
            {
                do
                {
                    sheets.Add(new Worksheet(reader.Name));
                } while (reader.NextResult());
            }
        }

        public Sheets Sheets
        {
            get { return sheets; }
        }

        /// <summary>
        /// the file was read whole on opening: nothing is left to save or release
        /// </summary>
        public void Close(object SaveChanges, object Filename, object RouteWorkbook)
        {
        }
    }

    public class Sheets
    {
        private readonly List<Worksheet> items = new List<Worksheet>();

        internal void Add(Worksheet sheet)
        {
            items.Add(sheet);
        }

        /// <summary>
        /// counted from 1, as in Excel
        /// </summary>
        public Worksheet this[object Index]
        {
            get { return items[Convert.ToInt32(Index) - 1]; }
        }
    }

    public class Worksheet
    {
        internal Worksheet(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }
}
