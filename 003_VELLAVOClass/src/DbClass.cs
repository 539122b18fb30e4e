/*
 * Wraps the Wisdor data layer for SQL Server access through the shared static connectionString.
 * Most methods open a new data layer from that string on each call and dispose it afterwards. So
 * connectionString must be set before they run, and it may change between calls. The instance
 * field datalayer is built only once, in the constructor, and only PostRow uses it. Write methods
 * report success as 1 and failure as -1, not as a row count.
 */
using System;
using Wisdor.DataAccessLayer;
using System.Data;

namespace VELLAVO.Class
{
    public class DbClass
    {
        public static string connectionString;
        public Wisdor.DataAccessLayer.IDataLayer datalayer;
        public DbClass()
        {
            // If connectionString is null, Trim throws and the empty catch swallows it. For a null
            // or blank string, datalayer stays null.
            try
            {
                if (connectionString.Trim() != "")
                {
                    datalayer = Wisdor.DataAccessLayer.DataLayer.GetInstance(DatabaseTypes.MsSql, connectionString, false);
                }

            }
            catch
            {
                
            }
        }
        public Wisdor.DataAccessLayer.IDataLayer DataLayer1
        {
            get { return datalayer; }
        }
        public DataSet ReadRows(DataSet dataset,string queryString)
        {
            using (IDataLayer datalayer1 = Wisdor.DataAccessLayer.DataLayer.GetInstance(DatabaseTypes.MsSql, connectionString, false))
            {
                return datalayer1.ExecuteDataSet(queryString);
            }
        }
        public DataTable ReadRows(DataTable dataset, string queryString)
        {
            using (IDataLayer datalayer1 = Wisdor.DataAccessLayer.DataLayer.GetInstance(DatabaseTypes.MsSql, connectionString, false))
            {
                return datalayer1.ExecuteDataTable(queryString);

                

            }

        }
        public int DeleteRows(string queryString)
        {
            using (IDataLayer datalayer1 = Wisdor.DataAccessLayer.DataLayer.GetInstance(DatabaseTypes.MsSql, connectionString, false))
            {
                if (datalayer1.ExecuteNonQuery(queryString))
                    return 1;
                else
                    return -1;
            }
        }
        /// <summary>
        /// Counts rows by loading the whole result into a DataTable, so a query returning 3 rows
        /// gives 3 and an empty result gives 0.
        /// </summary>
        public int ReadRows(string queryString)
        {
            using (IDataLayer datalayer1 = Wisdor.DataAccessLayer.DataLayer.GetInstance(DatabaseTypes.MsSql, connectionString, false))
            {
                return datalayer1.ExecuteDataTable(queryString).Rows.Count;
                
                
            }

        }
        /// <summary>
        /// Unlike DeleteRows, any exception from opening the layer or running the query is caught
        /// and also reported as -1.
        /// </summary>
        public int PostRows(string queryString)
        {
            try
            {
                using (IDataLayer datalayer1 = Wisdor.DataAccessLayer.DataLayer.GetInstance(DatabaseTypes.MsSql, connectionString, false))
                {
                    if (datalayer1.ExecuteNonQuery(queryString))
                        return 1;
                    else
                        return -1;
                }
            }
            catch (Exception)
            {
                return -1;
            }
        }
        /// <summary>
        /// Uses the layer built by the constructor instead of opening a new one, so it depends on
        /// connectionString having been non-blank when this instance was created.
        /// </summary>
        public int PostRow(string queryString)
        {
            if(datalayer.ExecuteNonQuery(queryString))
            {
                return 1;
            }
            else
            {
                return -1;
            }

        }
        /// <summary>
        /// Returns the first column of the first row as text, or an empty string when the query
        /// returns no rows.
        /// </summary>
        public string GetStr(string queryString)
        {
            using (IDataLayer datalayer1 = Wisdor.DataAccessLayer.DataLayer.GetInstance(DatabaseTypes.MsSql, connectionString, false))
            {
                System.Data.DataTable dataTable = datalayer1.ExecuteDataTable(queryString);
                if (dataTable.Rows.Count > 0)
                    return dataTable.Rows[0][0].ToString();
                else
                    return "";
            }

        }

    }
}
