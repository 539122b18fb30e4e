// Stands in for Wisdor.DataAccessLayer, the outside data access library the scale software reaches its
// SQL Server database through (not to be had here). A small working replacement with the calls DbClass and
// FieldItems make, handing them on to PostgreSQL through Npgsql: the connection string is an Npgsql one.
using System;
using System.Data;
using Npgsql;

namespace Wisdor.DataAccessLayer
{
    /// <summary>
    /// 数据库类型 (the callers ask for SQL Server; this replacement serves it from PostgreSQL)
    /// </summary>
    public enum DatabaseTypes
    {
        MsSql
    }

    public interface IDataLayer : IDisposable
    {
        DataSet ExecuteDataSet(string sql);
        DataTable ExecuteDataTable(string sql);
        /// <summary>
        /// false when the database refuses the statement
        /// </summary>
        bool ExecuteNonQuery(string sql);
        void BeginTransaction();
        void CommitTransaction();
        void RollbackTransaction();
    }

    /// <summary>
    /// One connection; it stays open only while a transaction is.
    /// </summary>
    public class DataLayer : IDataLayer
    {
        private readonly NpgsqlConnection connection;
        private NpgsqlTransaction transaction;

        private DataLayer(string connectionString)
        {
            connection = new NpgsqlConnection(connectionString);
        }

        /// <summary>
        /// every caller passes false as the last argument; it changes nothing here
        /// </summary>
        public static IDataLayer GetInstance(DatabaseTypes type, string connectionString, bool flag)
        {
            return new DataLayer(connectionString);
        }

        private NpgsqlDataAdapter Adapter(string sql)
        {
            return new NpgsqlDataAdapter(new NpgsqlCommand(sql, connection, transaction));
        }

        public DataSet ExecuteDataSet(string sql)
        {
            DataSet dataSet = new DataSet();
            using (NpgsqlDataAdapter adapter = Adapter(sql))
            {
                adapter.Fill(dataSet);
            }
            return dataSet;
        }

        public DataTable ExecuteDataTable(string sql)
        {
            DataTable dataTable = new DataTable();
            using (NpgsqlDataAdapter adapter = Adapter(sql))
            {
                adapter.Fill(dataTable);
            }
            return dataTable;
        }

        /// <summary>
        /// Inside a transaction a refused statement is undone alone (to a savepoint), as SQL Server does,
        /// where PostgreSQL would otherwise refuse every later statement of the transaction.
        /// </summary>
        public bool ExecuteNonQuery(string sql)
        {
            try
            {
                if (connection.State != ConnectionState.Open) connection.Open();
                if (transaction != null) transaction.Save("statement");
                try
                {
                    using (NpgsqlCommand command = new NpgsqlCommand(sql, connection, transaction))
                    {
                        command.ExecuteNonQuery();
                    }
                }
                catch (PostgresException)
                {
                    if (transaction != null) transaction.Rollback("statement");
                    return false;
                }
                if (transaction != null) transaction.Release("statement");
                return true;
            }
            finally
            {
                if (transaction == null) connection.Close();
            }
        }

        public void BeginTransaction()
        {
            if (connection.State != ConnectionState.Open) connection.Open();
            transaction = connection.BeginTransaction();
        }

        public void CommitTransaction()
        {
            if (transaction == null) return;
            transaction.Commit();
            EndTransaction();
        }

        public void RollbackTransaction()
        {
            if (transaction == null) return;
            transaction.Rollback();
            EndTransaction();
        }

        private void EndTransaction()
        {
            transaction.Dispose();
            transaction = null;
            connection.Close();
        }

        public void Dispose()
        {
            if (transaction != null) transaction.Dispose();
            transaction = null;
            connection.Dispose();
        }
    }
}
