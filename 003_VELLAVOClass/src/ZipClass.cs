using System.IO;
using ICSharpCode.SharpZipLib.GZip;
using ICSharpCode.SharpZipLib.Zip;

namespace VELLAVO.Class.SharpZipLib
{
    /// <summary>
    /// 压缩类：把一个文件夹打成 .tbz 标签包
    /// </summary>
    public static class ZipClass
    {
        /// <summary>
        /// 把文件夹中的每个文件（不含子文件夹）压入压缩包，条目名为文件名
        /// </summary>
        /// <param name="sourceDir">要压缩的文件夹</param>
        /// <param name="zipFile">压缩包文件名</param>
        /// <param name="password">密码，为 null 时不加密</param>
        public static void Zip(string sourceDir, string zipFile, string password)
        {
            using (ZipOutputStream zs = new ZipOutputStream(File.Create(zipFile)))
            {
                zs.Password = password;
                foreach (FileInfo fi in new DirectoryInfo(sourceDir).GetFiles())
                {
                    ZipEntry entry = new ZipEntry(fi.Name);
                    entry.DateTime = fi.LastWriteTime;
                    zs.PutNextEntry(entry);
                    using (FileStream fs = fi.OpenRead())
                    {
                        fs.CopyTo(zs);
                    }
                    zs.CloseEntry();
                }
            }
        }
    }

    /// <summary>
    /// 解压类：解开 .gz / .tbz 标签包，FileName 为解出的文本标签文件
    /// </summary>
    public class FileZip
    {
        private string filename = "";

        /// <summary>
        /// 最近一次解压得到的标签文件
        /// </summary>
        public string FileName
        {
            get { return filename; }
        }

        /// <summary>
        /// 解压到 temp 文件夹。gzip 包解出其中唯一的文件；zip 包（.tbz）全部解到以包名命名的文件夹，
        /// 标签文件为其中的 .tbl 文件。成功返回 true
        /// </summary>
        public bool UnZip(string zipFile)
        {
            filename = "";
            try
            {
                string dir = Pub.engendertmpdir("temp");
                byte[] head = new byte[2];
                using (FileStream fs = File.OpenRead(zipFile))
                {
                    fs.Read(head, 0, 2);
                }
                if (head[0] == 0x1f && head[1] == 0x8b)
                {
                    string target = dir + Path.GetFileNameWithoutExtension(zipFile);
                    using (GZipInputStream input = new GZipInputStream(File.OpenRead(zipFile)))
                    using (FileStream output = File.Create(target))
                    {
                        input.CopyTo(output);
                    }
                    filename = target;
                    return true;
                }
                string folder = dir + Path.GetFileNameWithoutExtension(zipFile) + "\\";
                Directory.CreateDirectory(folder);
                using (ZipFile zf = new ZipFile(zipFile))
                {
                    foreach (ZipEntry entry in zf)
                    {
                        if (!entry.IsFile) continue;
                        string target = folder + Path.GetFileName(entry.Name);
                        using (Stream input = zf.GetInputStream(entry))
                        using (FileStream output = File.Create(target))
                        {
                            input.CopyTo(output);
                        }
                        if (Path.GetExtension(target).ToLower() == ".tbl") filename = target;
                    }
                }
            }
            catch
            {
                filename = "";
            }
            return filename != "";
        }
    }
}
