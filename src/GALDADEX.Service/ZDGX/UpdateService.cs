/*
 * Serves automatic-update files over WCF from folders resolved against the process's current
 * directory. UpdateSourceFiles holds whole files, and CompressFiles holds their gzip output split
 * into numbered pieces. Uploads are stored whole, then compressed and split by
 * FileClass.CompressFile. Clients ask for the piece count, which rebuilds missing pieces, then
 * fetch each piece, or they fetch a file whole or gzipped on demand. Client file names, except the
 * list file in GetFileStream, are resolved through GetFilePath, which refuses names that land
 * outside the folder. The update list is loaded into a fresh UpdateList per call, and FileClass
 * logs errors to AutoUpdateError.log.
 */
namespace GALDADEX.Service.ZDGX
{
    using System;
    using System.IO;
    using System.IO.Compression;
    using System.ServiceModel;
	
	/// <summary>
	/// 自动更新服务
	/// </summary>
    [ServiceBehavior(IncludeExceptionDetailInFaults = false)]
    public class UpdateService : IUpdateService
    {
        /// <summary>
        /// 上传文件的名称
        /// </summary>
        private static string is_UpLoadFileName = string.Empty;        
                      
        /// <summary>
        /// 自动更新文件，存储的路径
        /// </summary>
        private string is_UpdatePath = "UpdateSourceFiles";
        

        /// <summary>
        /// 测试WCF服务连接
        /// </summary>
        public void DoWork()
		{
		}

        /// <summary>
        /// 获取当前服务端程序关联的数据文件的版本
        /// </summary>
        /// <returns>整型，数据文件版本号</returns>
        public int GetVerision()
		{
            return UpdateServiceConfig.GetVersion();
		}

        /// <summary>
        /// 获取文件信息列表
        /// </summary>
        /// <param name="li_Version">文件版本号</param>
        /// <returns>字符串数组，文件名列表</returns>
        public string[] GetFileList(int li_Version)
        {
            // Creating the update folder here lets later uploads and reads find it even on a fresh
            // install; the returned list comes from UpdateList, not from scanning this folder.
            if (!Directory.Exists(this.is_UpdatePath)) Directory.CreateDirectory(this.is_UpdatePath);

            UpdateList DList = new UpdateList(); // 生成UpdateList.dat的对象

            // 列出各种版本所包括的文件名
            string[] lsFileList = DList.GetFilelist(li_Version);

            // 返回文件列表
            return lsFileList;        
        }

        /// <summary>
        /// 获得单个文件的内容流
        /// </summary>
        /// <param name="ls_FileName">客户端提交的文件名</param>
        /// <returns>返回文件流，将文件发送到客户端</returns>
        public Stream GetFileStream(string ls_FileName)           
        {
            try
            {
                // 这个文件是比较特殊的文件，专门用来给节点机程序了解当前节点机中需要下载的文件的名称
                string lsFileName = string.Empty;

                // Only the exact list-file name is opened as given, relative to the current
                // directory. Any other name is confined to the update folder by GetFilePath, which
                // throws for names outside it, so the request ends in the catch with a null
                // result.
                if (ls_FileName == UpdateList.is_ListFile)
                    lsFileName = ls_FileName;
                else
                    lsFileName = GetFilePath(this.is_UpdatePath, ls_FileName);

                // Returned open; closing it is left to whoever consumes the reply.
                FileStream lsStream = File.OpenRead(lsFileName);
                return lsStream;
            }
            catch (Exception ex)
            {
                FileClass.WriteLog("GetFileStream报错:" + ex.Message);
                // A missing file, a refused path or a read error all give the client null, with
                // the reason only in the log.
                return null;
            }
        }

        /// <summary>
        /// 获取指定文件的内容长度
        /// </summary>
        /// <param name="vs_FileName">服务端文件名称</param>
        /// <returns>文件流长度</returns>
        public int GetFileLength(string vs_FileName)
        {
            try
            {
                FileStream lsStream = new FileStream(GetFilePath(this.is_UpdatePath, vs_FileName), FileMode.Open, FileAccess.Read);

                // Length is a long narrowed to int, so the value matches the file size only up to
                // int.MaxValue bytes.
                int liLength = (int)lsStream.Length;

                lsStream.Close();

                return liLength;
            }
            catch (Exception ex)
            {
                FileClass.WriteLog("GetFileLength报错:" + ex.Message);

                // A missing or refused file reports 0, the same as an empty file.
                return 0;
            }
        }

        /// <summary>
        /// 获取经gzip压缩后的文件内容
        /// </summary>
        /// <param name="ls_FileName">文件名称</param>
        /// <returns></returns>
        public Stream GetFileStreamGZip(string ls_FileName)
        {
            try
            {
                // TempFile is relative to the current directory, like the other folders used here.
                if (!Directory.Exists("TempFile")) Directory.CreateDirectory("TempFile");

                string lsSourceFile = GetFilePath(this.is_UpdatePath, ls_FileName);

                // Increment returns the new value, so subtracting one gives the previous count:
                // the first call since start writes Tmp0.dat, the next Tmp1.dat.
                int liTmpCount = System.Threading.Interlocked.Increment(ref FileClass.ii_FileCount) - 1; // 同时下载时各用各的临时文件

                string lsTmpCompressFile = Path.Combine("TempFile", "Tmp" + liTmpCount.ToString() + ".dat"); // 压缩去向

                FileStream lsFileStream = new FileStream(lsSourceFile, FileMode.Open, FileAccess.Read);

                byte[] bySource; // 字节数组         

                // The whole file is held in memory and then compressed into a second in-memory
                // buffer, so peak memory is about the file size plus its compressed size.
                bySource = new Byte[lsFileStream.Length];
                lsFileStream.Read(bySource, 0, bySource.Length);
                lsFileStream.Close();

                // 目标文件
                MemoryStream lsZipFileStream = new MemoryStream();

                // 压缩开始
                GZipStream lsGzipStream = new GZipStream(lsZipFileStream, CompressionMode.Compress, true);
                lsGzipStream.Write(bySource, 0, bySource.Length);
                // Closing the GZipStream writes the remaining compressed bytes and the trailer;
                // leaveOpen true keeps the MemoryStream readable afterwards for Length and
                // GetBuffer.
                lsGzipStream.Close();

                // Clears any leftover file with the same counter value; File.Delete does not throw
                // when the file is absent.
                File.Delete(lsTmpCompressFile);

                FileStream lsResult = new FileStream(lsTmpCompressFile, FileMode.Create);

                int liCount;
                liCount = (int)lsZipFileStream.Length;
                // GetBuffer returns the internal array, which can be longer than the data, so only
                // liCount bytes are written; the array stays usable after the MemoryStream is
                // closed.
                byte[] lsByte = lsZipFileStream.GetBuffer();

                lsZipFileStream.Close();
                lsResult.Write(lsByte, 0, liCount);
                lsResult.Close();

                // 临时文件在流发送完关闭时删除
                FileStream retStream = new FileStream(lsTmpCompressFile, FileMode.Open, FileAccess.Read, FileShare.Read, 4096, FileOptions.DeleteOnClose);

                return retStream;
            }
            catch (Exception ex)
            {
                // Errors, including a name outside the update folder, are logged and the client
                // gets null.
                FileClass.WriteLog("GetFileStreamGZip报错:" + ex.Message);
                return null;
            }
        }

        /// <summary>
        /// 指定客户端传送需要保存的文件名称
        /// </summary>
        /// <param name="UploadFileName">文件名称，含扩展名</param>
        public void SetUploadFileName(string UploadFileName)  
        { 
            // The name is kept in a static field shared by every client and service instance, and
            // UploadFile saves under whichever name was set last, so this call must come right
            // before UploadFile.
            is_UpLoadFileName = UploadFileName;
        }
        
        /// <summary>
        /// 保存客户端传送过来的文件到服务端
        /// </summary>
        /// <param name="UploadFileStream">流内容</param>
        /// <returns>结果说明</returns>
        public string UploadFile(Stream UploadFileStream)   
        {
            try
            {
                string lsResult = string.Empty;

                // ".\\" + this.is_UpdatePath，保存文件的路径
                string lsSavePath = GetFilePath(this.is_UpdatePath, is_UpLoadFileName);

                // SaveStreamToFile returns an empty string on success or the exception text, and
                // that text is what the client receives.
                lsResult = FileClass.SaveStreamToFile(UploadFileStream, lsSavePath);

                // Rebuilds the gzip pieces from the saved copy under the uploaded name, so
                // GetFileSubTotleNum and GetSubFileStream serve the new content.
                FileClass.CompressFile(lsSavePath, is_UpLoadFileName);

                return lsResult;
            }
            catch (Exception ex)
            {
                FileClass.WriteLog("UploadFile报错:" + ex.Message);

                // An exception here, such as a name outside the update folder, is logged and also
                // returns an empty string.
                return string.Empty;
            }
        }
        
        /// <summary>
        /// 删除服务器上指定的update文件
        /// </summary>
        /// <param name="as_FileName">文件名</param>
        /// <returns>返回错误信息，如果成功，则返回空字符串</returns>
        public string RemoveFile(string as_FileName)  
        {
            try
            {
                // 删除文件
                string lsDeleteFile = GetFilePath(this.is_UpdatePath, as_FileName);

                // The whole file is deleted only if present; a missing file is not an error here.
                if (File.Exists(lsDeleteFile)) File.Delete(lsDeleteFile);
                
                // 删除压缩文件
                FileClass.DeleteCompressFile(as_FileName);

                // 从维护列表文件中，删除文件名字
                UpdateList DList = new UpdateList();
    
                // The list entry is removed and saved after the files are gone; if either step
                // throws, the files stay deleted and the message is returned.
                DList.Delete(as_FileName);

                DList.Save();


                return string.Empty;
            }
            catch (Exception ex)
            {
                return "删除文件失败!" + ex.Message;
            }
        }

        /// <summary>
        /// 添加更新文件信息到UpdateList
        /// </summary>
        /// <param name="as_FileName">添加的文件</param>
        /// <param name="li_Version">归属的版本号</param>
        public void AddUpdateList(string as_FileName, int li_Version)
        { 
            UpdateList DList = new UpdateList(); // 生成UpdateList.dat的对象

            DList.Add(as_FileName, li_Version);

            // Save follows Add at once, so no list state is kept in this service between calls.
            DList.Save();
        }


        /// <summary>
        /// 获取文件被分割压缩后的子文件数量
        /// </summary>
        /// <param name="as_FileName">服务端的文件名称</param>
        /// <returns></returns>
        public int GetFileSubTotleNum(string as_FileName)
        { 
            try
            {
                // 如果压缩子文件不全，则自动重新压缩
                if (!FileClass.CheckCompressFile(as_FileName))
                { 
                    // CheckCompressFile fails when there are no pieces or any numbered piece is
                    // missing; the pieces are then rebuilt from the whole file before counting.
                    FileClass.WriteLog("检查文件:" + as_FileName + "分段压缩子文件不成功!");

                    FileClass.CompressFile(GetFilePath(this.is_UpdatePath, as_FileName), as_FileName);
                }

                // The count is read back from the piece names, e.g. 3 for a.dll+3+001 through
                // a.dll+3+003; an exception anywhere yields 0.
                return FileClass.GetFileSubNum(as_FileName);
            }
            catch (Exception ex)
            {
                FileClass.WriteLog("GetFileSubTotleNum报错:" + ex.Message);

                return 0;
            }
        }

        /// <summary>
        /// 获取被分割压缩后子文件的流
        /// </summary>
        /// <param name="ls_FileName">子文件名称[原始文件名称]+"+"+[总块数]+"+"+[当前块数]</param>
        /// <returns></returns>
        public Stream GetSubFileStream(string ls_FileName)
        { 
            try
            {
                // The piece name is taken as given, e.g. "a.dll+3+002", and must resolve inside
                // CompressFiles.
                FileStream lsStream = File.OpenRead(GetFilePath(FileClass.is_CompressPath, ls_FileName));
                return lsStream;
            }
            catch (Exception ex)
            {
                FileClass.WriteLog("GetSubFileStream报错:" + ex.Message);
                return null;
            }
        }

        /// <summary>
        /// 获取指定目录下文件的完整路径，路径不在该目录内时抛出异常
        /// </summary>
        /// <param name="vs_Folder">目录</param>
        /// <param name="vs_FileName">文件名称</param>
        /// <returns>文件完整路径</returns>
        private static string GetFilePath(string vs_Folder, string vs_FileName)
        {
            // The trailing separator makes the prefix test exact: with root
            // C:\app\UpdateSourceFiles\, a sibling path such as C:\app\UpdateSourceFiles2\x fails
            // it.
            string lsRoot = Path.GetFullPath(vs_Folder).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            // GetFullPath collapses ".." segments, so "a.dll" resolves to
            // C:\app\UpdateSourceFiles\a.dll, while "..\x" becomes C:\app\x and is rejected below;
            // the test ignores case.
            string lsPath = Path.GetFullPath(Path.Combine(lsRoot, vs_FileName));

            if (!lsPath.StartsWith(lsRoot, StringComparison.OrdinalIgnoreCase))
                throw new UnauthorizedAccessException("文件路径不在指定目录内: " + vs_FileName);

            return lsPath;
        }
    }
    
    /// <summary>
    /// 对更新文件的处理方法
    /// </summary>
    public static class FileClass
    {
        /// <summary>
        /// 压缩文件的目录
        /// </summary>
        public static string is_CompressPath = "CompressFiles";

        /// <summary>
        ///  直接写入文件，文件过大时，会遇到流超时的问题
        /// </summary>
        /// <param name="stream"></param>
        /// <param name="filePath"></param>
        /// <returns></returns>
        public static string SaveStreamToFile(Stream stream, string filePath)
        {
            try
            {
                // Any existing file is deleted first, so the upload replaces it.
                if (File.Exists(filePath)) File.Delete(filePath);

                // Create the new file.     
                FileStream newStream = File.Open(filePath, FileMode.Create, FileAccess.Write);

                try
                {
                    CopyStream(stream, newStream);
                }
                finally
                {
                    // The target is closed even when copying throws; the exception then reaches
                    // the catch, and its message is returned.
                    newStream.Close();
                }
                // The incoming stream is closed only after a complete copy.
                stream.Close();

                return string.Empty;
            }
            catch (System.Exception ex)
            {
                return ex.Message;
            }           
        }

        private static void CopyStream(Stream instream, Stream outstream)
        {
            byte[] buffer = new byte[4096];
            int li_Count = 0;

            // Read may return fewer bytes than asked, so only li_Count bytes are written: 10,000
            // bytes arrive as 4096, 4096 and 1808, and a Read of 0 ends the copy.
            while ((li_Count = instream.Read(buffer, 0, 4096)) > 0)
            {                
                outstream.Write(buffer, 0, li_Count);
            }
        }
        
        /// <summary>
        /// 先压缩服务端需要更新的文件，防止多次压缩消耗系统资源
        /// </summary>
        /// <param name="vs_FilePath">需要压缩的文件，服务端路径</param>
        /// <param name="vs_FileName">需要压缩的文件，客户端提交的路径</param>
        /// <returns>返回true 或 false</returns>
        public static bool CompressFile(string vs_FilePath, string vs_FileName)
        {
            string lsLogStr = string.Empty; // 日志变量

            lsLogStr = vs_FilePath + ":" + vs_FileName;

            try
            {
                string lsTmpCompressFile = string.Empty;

                // 源文件
                FileStream lsFileStream = new FileStream(vs_FilePath, FileMode.Open, FileAccess.Read);

                // As in GetFileStreamGZip, the whole source and its gzip output are held in memory
                // before splitting.
                byte[] bySource = new byte[lsFileStream.Length];

                lsFileStream.Read(bySource, 0, bySource.Length);
                lsFileStream.Close();

                // 目标文件
                MemoryStream lsZipFileStream = new MemoryStream();

                GZipStream lsGzipStream = new GZipStream(lsZipFileStream, CompressionMode.Compress, true);
                lsGzipStream.Write(bySource, 0, bySource.Length);
                lsGzipStream.Close();

                lsLogStr = lsLogStr + " " + bySource.Length.ToString() + ":" + lsZipFileStream.Length.ToString();

                ///////////////////////////////////////////////////////////////////////
                // =====================以下为分段代码部分=========================//
                //////////////////////////////////////////////////////////////////////
                if (!Directory.Exists(is_CompressPath)) Directory.CreateDirectory(is_CompressPath);

                DeleteCompressFile(vs_FileName); // 块数可能变化，先删除旧的子文件

                // A root with a trailing separator, built as in UpdateService.GetFilePath, against
                // which each piece path is checked below.
                string lsCompressRoot = Path.GetFullPath(is_CompressPath).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;

                int li_i = 0; // 当前处理的块数
                // 204,800 bytes per piece.
                int li_Size = 200 * 1024; // 约200k一个块
                int li_Length = 0; // 当前文件块长度             

                // 获得总块数
                int li_Totle = 0;

                // Example: 450,000 compressed bytes give ceiling(450000 / 204800) = 3 pieces, of
                // 204,800, 204,800 and 40,400 bytes.
                li_Totle = (int)Math.Ceiling((double)lsZipFileStream.Length / li_Size);

                lsLogStr = lsLogStr + " " + li_Totle.ToString();
    
                // Writing left the position at the end; it is rewound so the reads start at the
                // first byte.
                lsZipFileStream.Position = 0;
                
                while (true)
                {
                    // Bytes still left after li_i full pieces, capped at one piece. In the example
                    // the third pass gives min(204800, 450000 - 409600) = 40,400, and the fourth
                    // gives a negative value, which ends the loop.
                    li_Length = (int)Math.Min(li_Size, lsZipFileStream.Length - li_i * li_Size);

                    if (!(li_Length > 0)) break;

                    // 读取内存流
                    byte[] byData = new byte[li_Length];

                    int li_Read = lsZipFileStream.Read(byData, 0, li_Length);
                    if (li_Read == 0) break; // 如果当前块的长度为零，说明已经获取完毕，跳出循环

                    li_i++;

                    // Names follow original+total+index with a three-digit index, e.g.
                    // a.dll+3+001; DeleteCompressFile, GetFileSubNum and CheckCompressFile parse
                    // them by splitting on '+'.
                    lsTmpCompressFile = Path.Combine(is_CompressPath, vs_FileName + "+" + li_Totle.ToString() + "+" + li_i.ToString("000")); // 压缩文件

                    // A vs_FileName that would place a piece outside CompressFiles stops the split
                    // with an exception, which is caught below and turned into false.
                    if (!Path.GetFullPath(lsTmpCompressFile).StartsWith(lsCompressRoot, StringComparison.OrdinalIgnoreCase))
                        throw new UnauthorizedAccessException("文件路径不在指定目录内: " + vs_FileName);

                    File.Delete(lsTmpCompressFile);

                    FileStream lsResult = new FileStream(lsTmpCompressFile, FileMode.Create);
                                       
                    lsResult.Write(byData, 0, li_Length);
                    lsResult.Close();
                }
                
                // 分段代码 end

                return true;
            }
            catch (Exception ex)
            {
                // On any failure the message goes to AppTools.ShowMsg rather than the log, and
                // pieces already written remain.
                GALDADEX.Service.Pub.AppTools.ShowMsg(ex.Message);

                return false;
            }
        }
        
        /// <summary>
        /// 删除指定的压缩文件
        /// </summary>
        public static void DeleteCompressFile(string ls_FileName)
        {
            try
            {
                // If CompressFiles does not exist, GetFiles throws and the empty catch leaves
                // everything as it is, with no report.
                DirectoryInfo lsDirInfo = new DirectoryInfo(is_CompressPath);
                FileInfo[] lsFileInfo = lsDirInfo.GetFiles();

                for (int i = 0; i < lsFileInfo.Length; i++)
                {
                    string lsTmpFile = lsFileInfo[i].Name;

                    string[] lsTmpFilea = lsTmpFile.Split('+');

                    if (lsTmpFilea.Length <= 0) continue;

                    // Matches on the part before the first '+', so all pieces of the name are
                    // removed whatever their total, while a file such as a.dll.bak+2+001 is kept
                    // when removing a.dll.
                    if (lsTmpFilea[0] == ls_FileName)
                        File.Delete(Path.Combine(is_CompressPath, lsFileInfo[i].Name));
                }
            }
            catch (Exception)
            {
                 
            }
        }

        /// <summary>
        /// 逐个检查文件是否有遗漏
        /// </summary>
        /// <param name="ls_FileName">需要检查的文件名称</param>
        /// <returns></returns>
        public static bool CheckCompressFile(string ls_FileName)
        {
            try
            {
                int li_SubTotleNum = GetFileSubNum(ls_FileName);

                // No pieces found counts as incomplete.
                if (li_SubTotleNum < 1) return false;

                DirectoryInfo lsDirInfo = new DirectoryInfo(is_CompressPath);
                FileInfo[] lsFileInfo = lsDirInfo.GetFiles();

                // Every index from 1 to the total must exist under its exact name; with total 3
                // that means a.dll+3+001, a.dll+3+002 and a.dll+3+003, and pieces numbered above
                // the total are not checked.
                for (int i = 1; i <= li_SubTotleNum; i++)
                {
                    bool lbLocate = false;

                    string lsTmpFile = ls_FileName + "+" + li_SubTotleNum.ToString() + "+" + i.ToString("000");

                    for (int j = 0; j < lsFileInfo.Length; j++)
                    {
                        if (lsFileInfo[j].Name == lsTmpFile) 
                        { 
                            lbLocate = true;
                            break;
                        }
                    }

                    if (!lbLocate) return false;
                }

                return true;
            }
            catch (Exception ex)
            {
                WriteLog("CheckCompressFile报错:" + ex.Message);

                return false;
            }        
        }

        /// <summary>
        /// 子文件数量
        /// </summary>
        /// <param name="vs_FileName"></param>
        /// <returns></returns>
        public static int GetFileSubNum(string vs_FileName)
        { 
            try
            {
                int li_SubFileNum = 0; // 子文件数量


                DirectoryInfo lsDirInfo = new DirectoryInfo(is_CompressPath);

                FileInfo[] lsFileInfo = lsDirInfo.GetFiles();

                for (int i = 0; i < lsFileInfo.Length; i++)
                {
                    string lsTmpFile = lsFileInfo[i].Name;

                    string[] lsTmpFilea = lsTmpFile.Split('+');

                    if (lsTmpFilea.Length < 3) continue;

                    if (lsTmpFilea[0] != vs_FileName) continue;

                    // The total comes from the first matching piece in directory order; a total
                    // part that is not a number throws, and the catch turns that into 0.
                    li_SubFileNum = int.Parse(lsTmpFilea[1]);



                    break;
                }


                // 0 when no piece matches the name.
                return li_SubFileNum;
            }
            catch (Exception ex)
            {
                WriteLog("GetFileSubNum报错" + ex.Message);
                return 0;
            }
        }

        /// <summary>
        /// 写日志文件
        /// </summary>
        /// <param name="vs_log">日志内容</param>
        public static void WriteLog(string vs_log)
        {
            // DateTime.Now.ToString() uses the current culture's format.
            vs_log = System.DateTime.Now.ToString() + "    " + vs_log;

            lock (io_LogLock) // 同时写日志时依次写入
            {
                // Opening in Append mode creates the log if it is missing; the writer then appends
                // the line as UTF-8.
                FileStream fs = new FileStream(is_logFile, FileMode.Append, FileAccess.Write, FileShare.Write);
                fs.Close();
                StreamWriter w = new StreamWriter(is_logFile, true, System.Text.Encoding.UTF8);
                w.WriteLine(vs_log);
                w.Close();
            }
		}

        /// <summary>
        /// One lock for the whole process, shared by every caller of WriteLog.
        /// </summary>
        private static readonly object io_LogLock = new object();

        /// <summary>
        /// 错误日志文件
        /// </summary>
        public static string is_logFile = "AutoUpdateError.log";

        /// <summary>
        /// 文件数量
        /// </summary>
        public static int ii_FileCount = 0;

    }
}
