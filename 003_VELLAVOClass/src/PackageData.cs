using System.IO;
using System.Text;
using VELLAVO.Class;
using Wisdor.DataAccessLayer;

namespace VELLAVO.DAL
{
    /// <summary>
    /// 数据同步：把从秤上传来的事务文件写入数据库
    /// </summary>
    public class PackageData
    {
        /// <summary>
        /// 同步进度（已执行语句数，语句总数）
        /// </summary>
        public event EventOnprogress OnProgress = null;

        /// <summary>
        /// 在一个事务中依次执行事务文件中的 SQL 语句（每行一句，空行跳过）。
        /// 全部执行成功时提交并返回 true；有一句被数据库拒绝时回滚并返回 false
        /// </summary>
        /// <param name="cmd">产生该文件的命令</param>
        /// <param name="file">事务文件</param>
        public bool RestoreDb(QuanotraLs2Dll.tcmdname cmd, string file)
        {
            if (!File.Exists(file)) return false;
            string[] lines = File.ReadAllLines(file, Encoding.Default);
            int count = 0;
            for (int i = 0; i < lines.Length; i++)
            {
                if (lines[i].Trim() != "") count++;
            }
            using (IDataLayer datalayer1 = DataLayer.GetInstance(DatabaseTypes.MsSql, DbClass.connectionString, false))
            {
                datalayer1.BeginTransaction();
                int position = 0;
                for (int i = 0; i < lines.Length; i++)
                {
                    if (lines[i].Trim() == "") continue;
                    if (!datalayer1.ExecuteNonQuery(lines[i]))
                    {
                        datalayer1.RollbackTransaction();
                        return false;
                    }
                    position++;
                    if (OnProgress != null) OnProgress(this, position, count);
                }
                datalayer1.CommitTransaction();
            }
            return true;
        }
    }
}
