/*
 * Finds removable drives that are ready, looks under SrcRootPath on each for subfolders matching
 * SrcPathMatch, and copies files with extension FileType into DstRootPath, sorted into one folder
 * per last write time formatted with DstPathType. Run drives the chain GetDrives, GetPaths,
 * GetFiles and CopyFiles. CopyFiles asks GetDstfile, which calls CheckFileReName, for a target
 * name, or for null to skip the file. Log lines and progress both travel through the single
 * CopyfileEvent, which Run clears when it ends. The XmlAttribute properties form one saved
 * configuration, while the static IsCancel is shared by every instance.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Serialization;

namespace PhotoCopyTool
{
    public class PhotoCopy
    {
        /// <summary>
        /// Msg carries a log line; progress events have a null Msg, with Current as the 1-based
        /// file position and Count as the file count.
        /// </summary>
        public class CopyfileEventArgs : EventArgs
        {
            public string Msg { get; private set; }
            public int Current { get; set; }
            public int Count { get; set; }
            public CopyfileEventArgs(string msg)
            {
                Msg = msg;
            }
        }

        /// <summary>
        /// 设置
        /// </summary>
        [XmlAttribute]
        public bool Enable { get; set; } = true;
        /// <summary>
        /// 源根目录
        /// </summary>
        [XmlAttribute]
        public string SrcRootPath { get; set; } = "DCIM";
        /// <summary>
        /// 源根目录匹配
        /// </summary>
        [XmlAttribute]
        public string SrcPathMatch { get; set; } = @"\d+\w*";
        /// <summary>
        /// 文件类型
        /// </summary>
        [XmlAttribute]
        public string FileType { get; set; } = ".jpg";
        /// <summary>
        /// 目标根目录
        /// </summary>
        [XmlAttribute]
        public string DstRootPath { get; set; } = @"D:\DCIM";
        /// <summary>
        /// 目标路径类型
        /// </summary>
        [XmlAttribute]
        public string DstPathType { get; set; } = @"yyyy.M.d";
        /// <summary>
        /// 拷贝后是否删除
        /// </summary>
        [XmlAttribute]
        public bool IsDelete { get; set; }
        /// <summary>
        /// 是否取消
        /// </summary>
        [XmlIgnore]
        public static bool IsCancel { get; set; }

        /// <summary>
        /// 拷贝文件事件
        /// </summary>
        public event Action<CopyfileEventArgs> CopyfileEvent;

        /// <summary>
        /// 执行拷贝
        /// </summary>
        public void Run()
        {

            // Any exception from drive, folder or file work ends the whole run after one log line,
            // and files already copied stay where they are.
            try
            {
                // This is checked before any drive is touched, so a missing destination root
                // copies nothing.
                if (!Directory.Exists(DstRootPath))
                {
                    WriteLog("目标文件夹:'" + DstRootPath + "' 不存在, 退出!");
                    return;
                }

                var drives = GetDrives();
                foreach (var drivepath in drives)
                {
                    WriteLog("发现驱动器: " + drivepath);

                    var paths = GetPaths(drivepath);
                    foreach (var rootpath in paths)
                    {
                        WriteLog("找到文件夹: " + rootpath);

                        var files = GetFiles(rootpath);
                        CopyFiles(files);
                    }
                }
            }
            catch (Exception ex)
            {
                WriteLog("异常: " + ex.Message);
            }
            finally
            {
                // Detaching every handler here means a caller must subscribe again before each
                // Run, and log lines written after this point go nowhere.
                CopyfileEvent = null;
            }
        }

        /// <summary>
        /// 获取驱动器列表
        /// </summary>
        /// <returns></returns>
        public string[] GetDrives()
        {
            // Only removable drives reporting IsReady are returned, as their root names.
            return DriveInfo.GetDrives().Where(d => d.DriveType == DriveType.Removable && d.IsReady).Select(d => d.Name).ToArray();
        }

        /// <summary>
        /// 获取匹配根目录
        /// </summary>
        /// <param name="drive"></param>
        /// <returns></returns>
        public string[] GetPaths(string drive)
        {
            // The regex is tested against the full directory path, not only the folder name, so
            // with the default pattern any digit anywhere in the path is enough. A drive without a
            // SrcRootPath folder makes GetDirectories throw, and Run's catch turns that into one
            // log line that ends the run.
            return Directory.GetDirectories(Path.Combine(drive, SrcRootPath)).Where(d => Regex.IsMatch(d, SrcPathMatch)).ToArray();
        }

        /// <summary>
        /// 获取文件列表
        /// </summary>
        /// <param name="rootpath"></param>
        /// <returns></returns>
        public string[] GetFiles(string rootpath)
        {
            // Both sides are upper-cased, so ".JPG" and ".jpg" both match. FileType needs its
            // leading dot, because GetExtension returns the dot.
            return Directory.GetFiles(rootpath).Where(f => Path.GetExtension(f).ToUpper() == FileType.ToUpper()).ToArray();
        }

        /// <summary>
        /// 拷贝文件
        /// </summary>
        /// <param name="files"></param>
        public void CopyFiles(string[] files)
        {
            for (int i = 0; i < files.Length; i++)
            {
                // The flag is read once per file, so a file already being copied finishes and the
                // next one is not started.
                if (IsCancel)
                {
                    return;
                }
                var srcfile = files[i];
                var dstfile = GetDstfile(srcfile);

                // The log line is sent before the copy, and a null target shows the skip text
                // instead of a path.
                WriteLog($"复制文件: {i + 1}/{files.Length} {srcfile} -> {(dstfile ?? "已存在，跳过！")}");
                // Progress events carry a null Msg, which lets handlers tell them apart from log
                // lines.
                CopyfileEvent?.Invoke(new CopyfileEventArgs(null) { Current = i + 1, Count = files.Length });

                if (dstfile != null)
                {
                    File.Copy(srcfile, dstfile);
                }

                // File.Exists returns false for null. The source is therefore deleted only when
                // the copy now exists at the target, or when an identical target already existed
                // and the copy was skipped.
                if (IsDelete && (File.Exists(dstfile) || dstfile == null))
                {
                    File.Delete(srcfile);
                    WriteLog("删除文件: " + srcfile);
                }
            }
        }

        /// <summary>
        /// 获取目标文件名
        /// </summary>
        /// <param name="srcfile"></param>
        /// <returns></returns>
        private string GetDstfile(string srcfile)
        {
            FileInfo info = new FileInfo(srcfile);
            // With the default pattern this gives one folder per calendar day of the file's local
            // last write time.
            var date = info.LastWriteTime.ToString(DstPathType);
            var path = Path.Combine(DstRootPath, date);
            // The folder is created even when the file is then skipped as a duplicate.
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
            string dstfile = Path.Combine(path, info.Name);
            dstfile = CheckFileReName(srcfile, dstfile);
            return dstfile;
        }

        /// <summary>
        /// Returns dstfile unchanged when no file is there, and null when the existing file has the
        /// same length and last write time as the source. Otherwise it recurses on the next
        /// numbered name until a name is free or the file there is identical.
        /// </summary>
        private string CheckFileReName(string srcfile, string dstfile)
        {
            var file = dstfile;
            if (File.Exists(dstfile))// 检查同名文件
            {
                FileInfo srcinfo = new FileInfo(srcfile);
                FileInfo dstinfo = new FileInfo(dstfile);
                if (srcinfo.Length == dstinfo.Length && srcinfo.LastWriteTime == dstinfo.LastWriteTime)
                {
                    file = null;
                }
                else
                {
                    string dirname = Path.GetDirectoryName(dstfile);
                    string filename = Path.GetFileNameWithoutExtension(dstfile);
                    string filetype = Path.GetExtension(dstfile);

                    // A trailing number in parentheses is incremented, so "IMG(2)" becomes
                    // "IMG(3)", while "IMG" becomes "IMG(1)". A source named "IMG(2).jpg" that
                    // collides is therefore renamed "IMG(3).jpg", not "IMG(2)(1).jpg".
                    var rg = new Regex(@"[(](\d+)[)]$");
                    var m = rg.Match(filename);
                    if (!m.Success)
                    {
                        filename += "(1)";
                    }
                    else
                    {
                        // If the digits overflow int, TryParse sets no to 0, and the suffix
                        // becomes "(1)".
                        int.TryParse(m.Groups[1].Value, out int no);
                        filename = rg.Replace(filename, $"({++no})");
                    }
                    file = Path.Combine(dirname, filename + filetype);
                    file = CheckFileReName(srcfile, file);
                }
            }
            return file;
        }

        /// <summary>
        /// 写日志
        /// </summary>
        /// <param name="msg"></param>
        public void WriteLog(string msg)
        {
            // The "T" format is the current culture's long time pattern.
            var str = $"{DateTime.Now.ToString("T")} {msg}";
            CopyfileEvent?.Invoke(new CopyfileEventArgs(str));
        }
    }
}
