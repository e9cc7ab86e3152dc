namespace GALDADEX.Service.ZDGX
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Text;

    /// <summary>
    /// 更新文件列表 UpdateList.dat(工作目录下)，每行“文件名=版本号”
    /// </summary>
    public class UpdateList
    {
        /// <summary>
        /// 列表文件名
        /// </summary>
        public static string is_ListFile = "UpdateList.dat";

        /// <summary>
        /// 文件名及其版本号(按加入的顺序)
        /// </summary>
        private List<KeyValuePair<string, int>> iItems = new List<KeyValuePair<string, int>>();

        public UpdateList()
        {
            if (!File.Exists(is_ListFile)) return;

            foreach (string lsLine in File.ReadAllLines(is_ListFile))
            {
                int liPos = lsLine.LastIndexOf('=');
                int liVersion;
                if (liPos <= 0 || !int.TryParse(lsLine.Substring(liPos + 1), out liVersion)) continue;
                iItems.Add(new KeyValuePair<string, int>(lsLine.Substring(0, liPos), liVersion));
            }
        }

        /// <summary>
        /// 当前版本：各文件中最高的版本号
        /// </summary>
        public int GetVersion()
        {
            int liVersion = 0;
            foreach (KeyValuePair<string, int> lItem in iItems)
                liVersion = Math.Max(liVersion, lItem.Value);
            return liVersion;
        }

        /// <summary>
        /// 版本号高于指定版本的文件
        /// </summary>
        public string[] GetFilelist(int li_Version)
        {
            List<string> lsFiles = new List<string>();
            foreach (KeyValuePair<string, int> lItem in iItems)
                if (lItem.Value > li_Version) lsFiles.Add(lItem.Key);
            return lsFiles.ToArray();
        }

        /// <summary>
        /// 文件的版本号，不在列表中时为-1
        /// </summary>
        public int GetFileVersion(string as_FileName)
        {
            int liIndex = Find(as_FileName);
            return liIndex < 0 ? -1 : iItems[liIndex].Value;
        }

        /// <summary>
        /// 加入文件，已有的替换其版本号
        /// </summary>
        public void Add(string as_FileName, int li_Version)
        {
            Delete(as_FileName);
            iItems.Add(new KeyValuePair<string, int>(as_FileName, li_Version));
        }

        public void Delete(string as_FileName)
        {
            int liIndex = Find(as_FileName);
            if (liIndex >= 0) iItems.RemoveAt(liIndex);
        }

        public void Save()
        {
            StringBuilder sb = new StringBuilder();
            foreach (KeyValuePair<string, int> lItem in iItems)
                sb.AppendLine(lItem.Key + "=" + lItem.Value.ToString());
            File.WriteAllText(is_ListFile, sb.ToString());
        }

        private int Find(string as_FileName)
        {
            return iItems.FindIndex(delegate(KeyValuePair<string, int> lItem) { return string.Compare(lItem.Key, as_FileName, true) == 0; });
        }
    }
}
