using System;
using System.IO;
using Npgsql;

namespace VELLAVO.Class.Tests
{
    /// <summary>
    /// 测试用的数据库：本机 PostgreSQL 上的 vellavo（环境变量 VELLAVO_DB 可换库名），
    /// Reset 重新载入输出文件夹里的 sql\schema.sql，清空各表。
    /// </summary>
    static class TestDb
    {
        public static readonly string ConnectionString = "Host=127.0.0.1;Port=5432;Username=postgres;Password=postgres;Database="
            + (Environment.GetEnvironmentVariable("VELLAVO_DB") ?? "vellavo");

        public static void Reset()
        {
            DbClass.connectionString = ConnectionString;
            using (var conn = new NpgsqlConnection(ConnectionString))
            using (var cmd = new NpgsqlCommand(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "sql", "schema.sql")), conn))
            {
                conn.Open();
                cmd.ExecuteNonQuery();
            }
        }
    }
}
