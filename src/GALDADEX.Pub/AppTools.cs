/*
 * Holds process-wide state for a WinForms MDI application in static members (operator details,
 * main frame, navigator, resource providers, function entries), plus helpers that read that state.
 * Forms open either as de-duplicated, frame-sized MDI children or as owned modal dialogs, and each
 * sheet opening first resets the culture's date patterns. Dotted caption paths drive recursive
 * menu walks that pop up or click an item, read its enabled state, or find and create items for
 * adjustments supplied by the resource providers. Clicking a created item passes its tooltip to
 * FunctionEntry, which dispatches through the entry list, records history and refreshes the
 * navigator.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using Microsoft.Win32;
using System.IO;
using System.Data;

namespace GALDADEX.Pub
{
    public class AppTools
    {
        /// <summary>
        /// The getter has a side effect. The first read replaces the application culture with a
        /// clone whose date separator is "/", and ibInitialedCulture makes this happen once per
        /// process. The returned pattern escapes each slash, so the slashes stay literal under any
        /// culture's separator.
        /// </summary>
        public static string DatetimeFormat
        {
            get
            {
                if (!ibInitialedCulture)
                {
                    System.Globalization.CultureInfo ci = System.Windows.Forms.Application.CurrentCulture.Clone() as System.Globalization.CultureInfo;
                    ci.DateTimeFormat.DateSeparator = "/";
                    System.Windows.Forms.Application.CurrentCulture = ci;
                    ibInitialedCulture = true;
                }
                return isDatetimeFormat;
            }
            set
            {
                isDatetimeFormat = value;
            }
        }
        private static bool ibInitialedCulture = false;
        private static string isDatetimeFormat = "yyyy\\/MM\\/dd" ;

        /// <summary>
        /// Replaces the application culture with a clone that uses "yyyy/MM/dd" for the long, short
        /// and full date-time patterns. OpenSheet calls this on every opening. Because
        /// FullDateTimePattern then carries no time part, "F" formatting shows only the date.
        /// </summary>
        public static void SetDateTimeFormat()
        {
            string lsDateTimeFormat = "yyyy/MM/dd";
            System.Globalization.CultureInfo ci = System.Windows.Forms.Application.CurrentCulture.Clone() as System.Globalization.CultureInfo;
            ci.DateTimeFormat.DateSeparator = "/";
            ci.DateTimeFormat.LongDatePattern = lsDateTimeFormat;
            ci.DateTimeFormat.ShortDatePattern = lsDateTimeFormat;
            ci.DateTimeFormat.FullDateTimePattern = lsDateTimeFormat;
            System.Windows.Forms.Application.CurrentCulture = ci;
        }

        /// <summary>
        /// 软件的名称
        /// </summary>
        public static string SoftName
        {
            get { return soft_name; }
            set { soft_name = value; }
        }
        private static string soft_name;

        /// <summary>
        /// 打印报表的脚标
        /// </summary>
        public static string 报表脚标
        {
            get { return reportTail; }
            set { reportTail = value; }
        }
        private static string reportTail;

        /// <summary>
        /// 登陆用户ID
        /// </summary>
        public static string OperatorId
        {
            get { return operator_id; }
            set { operator_id = value; }
        }
        /// <summary>
        /// FunctionEntry passes this id when it records function history through appData.
        /// </summary>
        private static string operator_id;

        /// <summary>
        /// 操作员姓名
        /// </summary>
        public static string OperatorName
        {
            get { return operator_name; }
            set { operator_name = value; }
        }
        private static string operator_name;

        /// <summary>
        /// 登陆用户签名图片地址
        /// </summary>
        public static string OperatorSign
        {
            get { return operator_sign; }
            set { operator_sign = value; }
        }
        private static string operator_sign;

        /// <summary>
        /// 软件的主界面
        /// </summary>
        public static FrmParentFrame MdiFrame
        {
            get { return mdiFrame; }
            set { mdiFrame = value; }
        }
        /// <summary>
        /// While this is null, OpenSheet shows forms as standalone windows, OpenDialog centres
        /// dialogs on screen, and MdiFrameShow and MdiFrameClose do nothing. PopupContextMenu needs
        /// it set because it reads its MainMenuStrip.
        /// </summary>
        private static FrmParentFrame mdiFrame;

        /// <summary>
        /// 软件的导航界面窗体
        /// </summary>
        public static FrmDhjm FrmNav
        {
            get { return frmNav; }
            set { frmNav = value; }
        }
        /// <summary>
        /// Set by OpenNavigator. SetFuncHistoryListShow and FunctionEntry call into this form, so
        /// OpenNavigator must have run with an FrmDhjm before either of them is used.
        /// </summary>
        private static FrmDhjm frmNav;

        /// <summary>
        /// 主界面背景图片
        /// </summary>
        public static System.Drawing.Image BackGroudImage
        {
            get { return backGroudImage; }
            set { backGroudImage = value; }
        }
        private static System.Drawing.Image backGroudImage;

        /// <summary>
        /// 登陆界面显示图片
        /// </summary>
        public static Image LoginImage
        {
            get { return loginImage; }
            set { loginImage = value; }
        }
        private static Image loginImage;

        /// <summary>
        /// 关系超市是否显示员工仓库
        /// </summary>
        public static bool ShowEmpStoreRight
        {
            get { return showEmpStoreRight; }
            set { showEmpStoreRight = value; }
        }
        private static bool showEmpStoreRight = false;

        public static void SetFuncHistoryListShow(bool vb_show)
        {
            FrmNav.SetFuncHistoryListShow(vb_show);
        }

        /// <summary>
        /// 将字符串类型转换为decimal型数据
        /// </summary>
        /// <param name="vsDecimal"></param>
        /// <returns></returns>
        public static decimal ConvertStringToDecimal(string vsDecimal)
        {
            try
            {
                // An empty string short-circuits to 0. Anything else, including null or
                // non-numeric text, goes to StringToDecimal, which yields 0 for unparsable input
                // rather than throwing.
                if (vsDecimal == "") return 0;
                else return StringToDecimal(vsDecimal);
            }
            catch (Exception Err)
            {
                AppTools.ShowMessage("请输入合法的数字!\n" + Err.Message);
                return 0;
            }
        }


        /// <summary>
        /// 显示窗体 vSheet ,  此窗体 作为最外层主窗体 MDI 的子窗体显示
        /// </summary>
        /// <param name="vSheet"></param>
        public static void OpenSheet(Form vSheet)
        {
            OpenSheet(vSheet, false);
        }

        /// <summary>
        /// 显示窗体 vSheet ,  此窗体 作为最外层主窗体 MDI 的子窗体显示
        /// </summary>
        /// <param name="vSheet"></param>
        public static void OpenSheet(Form vSheet, bool vbOriginal)
        {
            // Applies the yyyy/MM/dd culture before the sheet appears, so the sheet formats dates
            // with those patterns.
            SetDateTimeFormat();
            if (MdiFrame != null)
            {
                // A sheet counts as already open when an MDI child has the same ToString result
                // (for a Form, its type name plus caption) and the same Text. The existing child
                // is raised, and the passed vSheet is neither shown nor disposed; it is left to
                // the caller.
                foreach (Form f in MdiFrame.MdiChildren)
                {
                    if (f.ToString() == vSheet.ToString() && f.Text == vSheet.Text)
                    {
                        f.BringToFront();
                        return;
                    }
                }

                vSheet.ShowInTaskbar = false;
                vSheet.MdiParent = MdiFrame;
                vSheet.MaximizeBox = false;
                vSheet.MinimizeBox = false;
                vSheet.Icon = MdiFrame.Icon;
                if (vSheet.FormBorderStyle != FormBorderStyle.None)
                    vSheet.FormBorderStyle = FormBorderStyle.FixedDialog;

                // The default layout fills the frame's client area less 4 pixels each way, then
                // subtracts the height of each visible control whose type is exactly MenuStrip or
                // StatusStrip. For example, a 1000x700 client area with a 24-pixel menu and a
                // 22-pixel status bar gives 996x650 at the top-left corner.
                if (vbOriginal == false)
                {
                    vSheet.StartPosition = FormStartPosition.Manual;
                    vSheet.Width = MdiFrame.ClientSize.Width - 4;
                    vSheet.Height = MdiFrame.ClientSize.Height - 4;
                    vSheet.Top = 0;
                    vSheet.Left = 0;
                    foreach (Control ctl in MdiFrame.Controls)
                    {
                        if (!ctl.Visible) continue;
                        if (ctl.GetType() == typeof(MenuStrip)) vSheet.Height = vSheet.Height - ctl.Height;
                        if (ctl.GetType() == typeof(StatusStrip)) vSheet.Height = vSheet.Height - ctl.Height;
                    }
                }
                else
                {
                    // vbOriginal keeps the form's own size and centres it on screen, though the
                    // form remains an MDI child of the frame.
                    vSheet.ShowInTaskbar = true;
                    vSheet.StartPosition = FormStartPosition.CenterScreen;
                }
            }
            // Also reached when MdiFrame is null, in which case vSheet shows as an ordinary
            // top-level window with its properties untouched.
            vSheet.Show();
        }
        /// <summary>
        /// Shows vDialog modally and returns its DialogResult. The frame becomes owner and icon
        /// source only while it is visible; otherwise the dialog appears in the taskbar, centred on
        /// screen. The caller keeps ownership and must dispose the dialog, as ChooseDateRange does.
        /// </summary>
        public static DialogResult OpenDialog(Form vDialog)
        {
            if (MdiFrame != null && MdiFrame.Visible)
            {
                vDialog.ShowInTaskbar = false;
                vDialog.StartPosition = FormStartPosition.CenterParent;
                vDialog.Icon = MdiFrame.Icon;
                vDialog.Owner = MdiFrame;
            }
            else
            {
                vDialog.ShowInTaskbar = true;
                vDialog.StartPosition = FormStartPosition.CenterScreen;
            }
            vDialog.MinimizeBox = false;
            vDialog.MaximizeBox = false;
            return vDialog.ShowDialog();
        }

        /// <summary>
        /// Uses an Information icon and an empty caption; the other helpers here route their error
        /// reports through this method.
        /// </summary>
        public static void ShowMessage(string vsMessage)
        {
            MessageBox.Show(vsMessage, "", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
        public static void ShowMessage(string vsInfo, Exception Err)
        {
            // Recurses down to the innermost InnerException and shows only that exception's
            // Message, appended directly to vsInfo, so vsInfo needs its own trailing separator.
            if (Err.InnerException != null)
                ShowMessage(vsInfo, Err.InnerException);
            else
                ShowMessage(vsInfo + Err.Message);
        }


        public static bool ShowQuestion(string vsQuestion)
        {
            // Returns true only for Yes; Yes is also the default button.
            if (MessageBox.Show(vsQuestion, "", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                return true;
            else
                return false;
        }

        /// <summary>
        /// 显示 分销进销存的主窗体
        /// </summary>
        public static void MdiFrameShow()
        {
            // Does nothing until MdiFrame has been assigned.
            if (MdiFrame != null)
            {
                MdiFrame.Visible = true;
            }
        }

        /// <summary>
        /// 关闭分销进销存的系统
        /// </summary>
        public static void MdiFrameClose()
        {
            if (MdiFrame != null)
            {
                MdiFrame.Close();
            }
        }


        /// <summary>
        /// 按照类型将字符串数据导出到指定文件中
        /// </summary>
        /// <param name="table">数据</param>
        /// <param name="vsFilePath">文件路径</param>
        public static void ExportDataTable(DataTable table, string vsFilePath)
        {
            // Writes one tab-separated line per row with no header line, using each value's
            // ToString, so DBNull gives an empty field. File.WriteAllText overwrites an existing
            // file and writes UTF-8 text.
            StringBuilder result = new StringBuilder();
            foreach (DataRow row in table.Rows)
            {
                StringBuilder line = new StringBuilder();
                for (int i = 0; i < table.Columns.Count; i++)
                {
                    if (i != 0)
                        line.Append("\t");
                    line.Append(row[i]);
                }
                result.AppendLine(line.ToString());
            }
            File.WriteAllText(vsFilePath, result.ToString());
        }

        /// <summary>
        /// 从制表符分隔的文本文件中导入数据
        /// </summary>
        /// <param name="vsFilePath">文件路径</param>
        /// <returns>导入的数据,文件不存在或不是文本文件时返回 null</returns>
        public static DataSet ImportData(string vsFilePath)
        {
            DataSet result = new DataSet("DataSetImport");
            // A missing file returns null silently. A file whose extension is not .txt (compared
            // case-insensitively) returns null after a message.
            if (!File.Exists(vsFilePath)) return null;
            try
            {
                FileInfo lFileInfo = new FileInfo(vsFilePath);
                if (string.Compare(lFileInfo.Extension, ".txt", true) != 0)
                {
                    ShowMessage("只能识别文本文件！");
                    return null;
                }
                string[] lines = File.ReadAllLines(vsFilePath);
                string[] separator = new string[] { "\t" };
                DataTable table = new DataTable("TableImport");
                result.Tables.Add(table);
                // The first line fixes the column count as string columns Column0, Column1 and so
                // on. It is not treated as a header and is also imported as the first row. For
                // example, a first line "a\tb" gives two columns and a row "a","b".
                if (lines.Length > 0)
                {
                    string[] header = lines[0].Split(separator, StringSplitOptions.None);
                    for (int i = 0; i < header.Length; i++)
                        table.Columns.Add(new DataColumn("Column" + i.ToString(), typeof(string)));
                }
                // Shorter lines leave their trailing columns DBNull. A line with more fields than
                // columns throws when indexing; the catch reports it, and the rows added so far
                // are still returned. An empty file gives a table with no columns and no rows.
                foreach (string line in lines)
                {
                    string[] values = line.Split(separator, StringSplitOptions.None);
                    DataRow row = table.NewRow();
                    for (int i = 0; i < values.Length; i++)
                        row[i] = values[i];
                    table.Rows.Add(row);
                }
            }
            catch (Exception ex)
            {
                ShowMessage("读取Excel出错！" + ex.Message);
            }
            return result;
        }

        /// <summary>
        /// 获取字符串中汉字的拼音首字母
        /// </summary>
        /// <param name="vsSource">源字符串</param>
        /// <returns>拼音首字母串</returns>
        public static string GetPy(string vsSource)
        {
            // The two arrays pair up by index: a code at or above areaCodes[i] and below the next
            // threshold maps to letters[i].
            int[] areaCodes = new int[] { 1601, 1637, 1833, 2078, 2274, 2302, 2433, 2594, 2787, 3106, 3212, 3472, 3635, 3722, 3730, 3858, 4027, 4086, 4390, 4558, 4684, 4925, 5249 };
            string[] letters = new string[] { "A", "B", "C", "D", "E", "F", "G", "H", "J", "K", "L", "M", "N", "O", "P", "Q", "R", "S", "T", "W", "X", "Y", "Z" };
            string secondLevelLetters = "CJWGNSPGCGNE[Y[BTYYZDXYKYGT[JNNJQMBSGZSCYJSYY[PGKBZGY[YWJKGKLJYWKPJQHY[W[DZLSGMRYPYWWCCKZNKYYGTTNJJNYKKZYTCJNMCYLQLYPYQFQRPZSLWBTGKJFYXJWZLTBNCXJJJJTXDTTSQZYCDXXHGCK[PHFFSS[YBGXLPPBYLL[HLXS[ZM[JHSOJNGHDZQYKLGJHSGQZHXQGKEZZWYSCSCJXYEYXADZPMDSSMZJZQJYZC[J[WQJBYZPXGZNZCPWHKXHQKMWFBPBYDTJZZKQHYLYGXFPTYJYYZPSZLFCHMQSHGMXXSXJ[[DCSBBQBEFSJYHXWGZKPYLQBGLDLCCTNMAYDDKSSNGYCSGXLYZAYBNPTSDKDYLHGYMYLCXPY[JNDQJWXQXFYYFJLEJPZRXCCQWQQSBNKYMGPLBMJRQCFLNYMYQMSQYRBCJTHZTQFRXQHXMJJCJLXQGJMSHZKBSWYEMYLTXFSYDSWLYCJQXSJNQBSCTYHBFTDCYZDJWYGHQFRXWCKQKXEBPTLPXJZSRMEBWHJLBJSLYYSMDXLCLQKXLHXJRZJMFQHXHWYWSBHTRXXGLHQHFNM[YKLDYXZPYLGG[MTCFPAJJZYLJTYANJGBJPLQGDZYQYAXBKYSECJSZNSLYZHSXLZCGHPXZHZNYTDSBCJKDLZAYFMYDLEBBGQYZKXGLDNDNYSKJSHDLYXBCGHXYPKDJMMZNGMMCLGWZSZXZJFZNMLZZTHCSYDBDLLSCDDNLKJYKJSYCJLKWHQASDKNHCSGANHDAASHTCPLCPQYBSDMPJLPZJOQLCDHJJYSPRCHN[NNLHLYYQYHWZPTCZGWWMZFFJQQQQYXACLBHKDJXDGMMYDJXZLLSYGXGKJRYWZWYCLZMSSJZLDBYD[FCXYHLXCHYZJQ[[QAGMNYXPFRKSSBJLYXYSYGLNSCMHZWWMNZJJLXXHCHSY[[TTXRYCYXBYHCSMXJSZNPWGPXXTAYBGAJCXLY[DCCWZOCWKCCSBNHCPDYZNFCYYTYCKXKYBSQKKYTQQXFCWCHCYKELZQBSQYJQCCLMTHSYWHMKTLKJLYCXWHEQQHTQH[PQ[QSCFYMNDMGBWHWLGSLLYSDLMLXPTHMJHWLJZYHZJXHTXJLHXRSWLWZJCBXMHZQXSDZPMGFCSGLSXYMJSHXPJXWMYQKSMYPLRTHBXFTPMHYXLCHLHLZYLXGSSSSTCLSLDCLRPBHZHXYYFHB[GDMYCNQQWLQHJJ[YWJZYEJJDHPBLQXTQKWHLCHQXAGTLXLJXMSL[HTZKZJECXJCJNMFBY[SFYWYBJZGNYSDZSQYRSLJPCLPWXSDWEJBJCBCNAYTWGMPAPCLYQPCLZXSBNMSGGFNZJJBZSFZYNDXHPLQKZCZWALSBCCJX[YZGWKYPSGXFZFCDKHJGXDLQFSGDSLQWZKXTMHSBGZMJZRGLYJBPMLMSXLZJQQHZYJCZYDJWBMYKLDDPMJEGXYHYLXHLQYQHKYCWCJMYYXNATJHYCCXZPCQLBZWWYTWBQCMLPMYRJCCCXFPZNZZLJPLXXYZTZLGDLDCKLYRZZGQTGJHHGJLJAXFGFJZSLCFDQZLCLGJDJCSNZLLJPJQDCCLCJXMYZFTSXGCGSBRZXJQQCTZHGYQTJQQLZXJYLYLBCYAMCSTYLPDJBYREGKLZYZHLYSZQLZNWCZCLLWJQJJJKDGJZOLBBZPPGLGHTGZXYGHZMYCNQSYCYHBHGXKAMTXYXNBSKYZZGJZLQJDFCJXDYGJQJJPMGWGJJJPKQSBGBMMCJSSCLPQPDXCDYYKY[CJDDYYGYWRHJRTGZNYQLDKLJSZZGZQZJGDYKSHPZMTLCPWNJAFYZDJCNMWESCYGLBTZCGMSSLLYXQSXSBSJSBBSGGHFJLYPMZJNLYYWDQSHZXTYYWHMZYHYWDBXBTLMSYYYFSXJC[DXXLHJHF[SXZQHFZMZCZTQCXZXRTTDJHNNYZQQMNQDMMG[YDXMJGDHCDYZBFFALLZTDLTFXMXQZDNGWQDBDCZJDXBZGSQQDDJCMBKZFFXMKDMDSYYSZCMLJDSYNSBRSKMKMPCKLGDBQTFZSWTFGGLYPLLJZHGJ[GYPZLTCSMCNBTJBQFKTHBYZGKPBBYMTDSSXTBNPDKLEYCJNYDDYKZDDHQHSDZSCTARLLTKZLGECLLKJLQJAQNBDKKGHPJTZQKSECSHALQFMMGJNLYJBBTMLYZXDCJPLDLPCQDHZYCBZSCZBZMSLJFLKRZJSNFRGJHXPDHYJYBZGDLQCSEZGXLBLGYXTWMABCHECMWYJYZLLJJYHLG[DJLSLYGKDZPZXJYYZLWCXSZFGWYYDLYHCLJSCMBJHBLYZLYCBLYDPDQYSXQZBYTDKYXJY[CNRJMPDJGKLCLJBCTBJDDBBLBLCZQRPPXJCJLZCSHLTOLJNMDDDLNGKAQHQHJGYKHEZNMSHRP[QQJCHGMFPRXHJGDYCHGHLYRZQLCYQJNZSQTKQJYMSZSWLCFQQQXYFGGYPTQWLMCRNFKKFSYYLQBMQAMMMYXCTPSHCPTXXZZSMPHPSHMCLMLDQFYQXSZYYDYJZZHQPDSZGLSTJBCKBXYQZJSGPSXQZQZRQTBDKYXZKHHGFLBCSMDLDGDZDBLZYYCXNNCSYBZBFGLZZXSWMSCCMQNJQSBDQSJTXXMBLTXZCLZSHZCXRQJGJYLXZFJPHYMZQQYDFQJJLZZNZJCDGZYGCTXMZYSCTLKPHTXHTLBJXJLXSCDQXCBBTJFQZFSLTJBTKQBXXJJLJCHCZDBZJDCZJDCPRNPQCJPFCZLCLZXZDMXMPHJSGZGSZZQLYLWTJPFSYASMCJBTZKYCWMYTCSJJLJCQLWZMALBXYFBPNLSFHTGJWEJJXXGLLJSTGSHJQLZFKCGNNNSZFDEQFHBSAQTGYLBXMMYGSZLDYDQMJJRGBJTKGDHGKBLQKBDMBYLXWCXYTTYBKMRTJZXQJBHLMHMJJZMQASLDCYXYQDLQCAFYWYXQHZ";
            StringBuilder result = new StringBuilder();
            foreach (char c in vsSource)
            {
                // ASCII characters pass through unchanged, and so do characters that the default
                // encoding turns into a single byte.
                if (c < 128)
                {
                    result.Append(c);
                    continue;
                }
                byte[] bytes = Encoding.Default.GetBytes(c.ToString());
                if (bytes.Length <= 1)
                {
                    result.Append(c);
                    continue;
                }
                // The first two encoded bytes are each offset by 160 and combined into a
                // four-digit code. For example, bytes 176 and 161 give 16*100+1 = 1601.
                int high = bytes[0] - 160;
                int low = bytes[1] - 160;
                int code = high * 100 + low;
                // Codes strictly between 1600 and 5590 are resolved by scanning the thresholds
                // downwards and taking the first one not above the code. For example, code 2000
                // stops at areaCodes[2] = 1833 and appends letters[2], "C". A code above the last
                // threshold maps to the last letter.
                if (code > 1600 && code < 5590)
                {
                    for (int i = 22; i >= 0; i--)
                    {
                        if (code >= areaCodes[i])
                        {
                            result.Append(letters[i]);
                            break;
                        }
                    }
                }
                else
                {
                    // Other codes index the long letter table row by row, 94 entries per value of
                    // high, starting at high 56. For example, high 56 with low 1 gives index 0,
                    // and high 57 with low 1 gives 94. Indexes outside 0..3007 append nothing, so
                    // those characters drop out of the result.
                    int index = (high - 56) * 94 + low - 1;
                    if (index >= 0 && index <= 3007)
                        result.Append(secondLevelLetters.Substring(index, 1));
                }
            }
            return result.ToString();
        }

        /// <summary>
        /// Stores vsValue as a string value named vsItem under HKEY_LOCAL_MACHINE\vsKey, creating
        /// the key when OpenSubKey returns null. Any failure, such as lacking write access to that
        /// hive, is shown as a message rather than thrown.
        /// </summary>
        public static void SetRegValue(string vsKey, string vsItem, string vsValue)
        {
            try
            {
                RegistryKey rk = Registry.LocalMachine;
                RegistryKey rkSub = rk.OpenSubKey(vsKey, true);
                if (rkSub == null)
                    rkSub = rk.CreateSubKey(vsKey, RegistryKeyPermissionCheck.ReadWriteSubTree);
                rkSub.SetValue(vsItem, vsValue);
                rkSub.Close();
            }
            catch (Exception ex)
            {
                ShowMessage("写注册表失败！\n" + ex.Message );
            }
        }

        /// <summary>
        /// 将数字转换成中文数字
        /// </summary>
        /// <param name="vValue">要转换的数字</param>
        /// <returns>转换后的结果</returns>
        public static string ConvertIntToChinese(int vValue)
        {
            // Maps each decimal digit to its numeral in order. Characters with no case, such as
            // the minus sign, are dropped, so -7 gives the same result as 7.
            StringBuilder sb = new StringBuilder();
            string s = vValue.ToString();
            for (int i = 0; i < s.Length; i++)
            {
                switch (s.Substring(i, 1))
                {
                    case "1":
                        sb.Append("一");
                        break;
                    case "2":
                        sb.Append("二");
                        break;
                    case "3":
                        sb.Append("三");
                        break;
                    case "4":
                        sb.Append("四");
                        break;
                    case "5":
                        sb.Append("五");
                        break;
                    case "6":
                        sb.Append("六");
                        break;
                    case "7":
                        sb.Append("七");
                        break;
                    case "8":
                        sb.Append("八");
                        break;
                    case "9":
                        sb.Append("九");
                        break;
                    case "0":
                        sb.Append("〇");
                        break;
                }
            }
            string result = "";
            // Only two-digit results are reworded. 10 becomes "十", and a leading "一" is replaced
            // only in the first position, so 15 gives "十五" while 25 stays "二五". One digit, or
            // three or more digits, come back digit by digit; for example, 100 gives "一〇〇".
            if (sb.Length == 2)
            {
                if (sb.ToString() == "一〇")
                {
                    result = "十";
                }
                else
                {
                    result = sb.Replace("一", "十", 0, 1).ToString();
                }
            }
            else
                result = sb.ToString();
            return result;
        }

        /// <summary>
        /// 将小数转换成大写金额
        /// </summary>
        /// <param name="Value">要转换的数字</param>
        /// <returns>转换后的大写</returns>
        public static string ConvertDoubleToChinese(double Value)
        {
            // NumPos lists unit names by distance left of the decimal point, with index 0 as the
            // units digit. It has 13 entries, so more than 13 characters before the point push the
            // Substring index out of range.
            string NumPos = "元拾佰仟万拾佰仟亿拾佰仟万";
            // Rounding to two places and then padding to exactly two decimals (".00" or a trailing
            // "0") guarantees that every digit after the point maps to 角 or 分 in GetNumPosName.
            Value = Math.Round(Value, 2);
            StringBuilder sb = new StringBuilder();
            string s = Value.ToString();
            int dotPos = s.IndexOf('.');
            if (dotPos < 0)
            {
                s = s + ".00";
                dotPos = s.IndexOf('.');
            }
            else if (s.Split('.')[1].Length == 1)
                s = s + "0";
            // Each digit is written with its unit name from GetNumPosName. A minus sign has no
            // case and is skipped, but it still counts in dotPos, so positions stay aligned; the
            // sign is restored as "负" at the end.
            for (int i = 0; i < s.Length; i++)
            {
                switch (s.Substring(i, 1))
                {
                    case "1":
                        sb.Append("壹" + GetNumPosName(i, dotPos));
                        break;
                    case "2":
                        sb.Append("贰" + GetNumPosName(i, dotPos));
                        break;
                    case "3":
                        sb.Append("叁" + GetNumPosName(i, dotPos));
                        break;
                    case "4":
                        sb.Append("肆" + GetNumPosName(i, dotPos));
                        break;
                    case "5":
                        sb.Append("伍" + GetNumPosName(i, dotPos));
                        break;
                    case "6":
                        sb.Append("陆" + GetNumPosName(i, dotPos));
                        break;
                    case "7":
                        sb.Append("柒" + GetNumPosName(i, dotPos));
                        break;
                    case "8":
                        sb.Append("捌" + GetNumPosName(i, dotPos));
                        break;
                    case "9":
                        sb.Append("玖" + GetNumPosName(i, dotPos));
                        break;
                    // In the integer part, a zero normally writes "零" alone. At the 万 and 亿
                    // positions only the unit is written, so the unit is not lost. At the first
                    // character, "零" plus the unit name is written. Zeros after the point write
                    // "零" plus 角 or 分.
                    case "0":
                        if (i < dotPos)
                        {
                            if (i == 0)
                                sb.Append("零" + GetNumPosName(i, dotPos));
                            else if (NumPos.Substring(dotPos - i - 1, 1) == "万" || NumPos.Substring(dotPos - i - 1, 1) == "亿")
                            {
                                sb.Append(NumPos.Substring(dotPos - i - 1, 1));
                            }
                            else
                            {
                                sb.Append("零");
                            }
                        }
                        else
                            sb.Append("零" + GetNumPosName(i, dotPos));
                        break;
                    case ".":
                        sb.Append("元");
                        break;
                }
            }
            // Each pass halves every run of consecutive "零" (a run of n becomes ceil(n/2)), so
            // five passes collapse runs of up to 32. For example, 10005 first gives 壹万零零零伍元零角零分,
            // and the passes reduce it to 壹万零伍元零角零分.
            sb = sb.Replace("零零", "零");
            sb = sb.Replace("零零", "零");
            sb = sb.Replace("零零", "零");
            sb = sb.Replace("零零", "零");
            sb = sb.Replace("零零", "零");
            // A "零元" at the very start is kept, so 0.5 stays 零元伍角零分. Elsewhere, a zero just before
            // 元, 万 or 亿 is removed; for example, 10 becomes 壹拾零元零角零分 and then 壹拾元零角零分.
            if (sb.ToString().IndexOf("零元") != 0)
                sb = sb.Replace("零元", "元");
            sb = sb.Replace("零万", "万");
            sb = sb.Replace("零亿", "亿");
            string result = sb.ToString();
            if (Value < 0) result = "负" + result;
            return result;
        }

        /// <summary>
        /// 取小数点左右的数字的数字位置的表示串
        /// </summary>
        /// <param name="n">位置尺度</param>
        /// <param name="dotPos">小数点位置</param>
        /// <returns></returns>
        public static string GetNumPosName(int n, int dotPos)
        {
            string NumPos = "元拾佰仟万拾佰仟亿拾佰仟万";
            // Positions right of the point give 角 and then 分 (n = dotPos+1, dotPos+2). Positions
            // to the left index NumPos by dotPos-n-1, and the units position returns "" because
            // the decimal point itself writes 元. For example, dotPos 5 with n 0 gives NumPos[4],
            // 万.
            if (n > dotPos) return "角分".Substring(n - dotPos - 1, 1);
            else
            {
                if (NumPos.Substring(dotPos - n - 1, 1) == "元") return "";
                else return NumPos.Substring(dotPos - n - 1, 1);
            }
        }

        /// <summary>
        /// 导击主窗体 的 打开窗体
        /// </summary>
        /// <param name="vSheet"></param>
        public static void OpenNavigator(Form vSheet)
        {
            // The as-cast leaves FrmNav null when vSheet is not an FrmDhjm. Making the navigator
            // borderless stops OpenSheet from switching it to FixedDialog, and it then gets the
            // default full-frame layout.
            FrmNav = vSheet as FrmDhjm;
            vSheet.FormBorderStyle = FormBorderStyle.None;
            OpenSheet(vSheet, false);
        }

        public static DataSetPub.SoftEditionDataTable SoftEdition
        {
            get { return iTableSoftEdition; }
            set { iTableSoftEdition = value; }
        }
        /// <summary>
        /// Starts as an empty typed table, which callers fill or replace.
        /// </summary>
        private static DataSetPub.SoftEditionDataTable iTableSoftEdition = new DataSetPub.SoftEditionDataTable();

        /// <summary>
        /// vdtStart and vdtEnd change only when the dialog returns OK, which is also the only case
        /// that returns true. The dialog is disposed either way.
        /// </summary>
        public static bool ChooseDateRange(ref DateTime vdtStart, ref DateTime vdtEnd)
        {
            bool result  =  false;
            FrmChooseDateRange lDlg = new FrmChooseDateRange();
            if (OpenDialog( lDlg) == DialogResult.OK)
            {
                lDlg.GetChooseDate(ref vdtStart, ref vdtEnd);
                result  = true ;
            }
            lDlg.Dispose();
            return result;
        }

        /// <summary>
        /// 应用系统的数据交互对象
        /// </summary>
        public static AppDataProvider appData = new AppDataProvider( );

        /// <summary>
        /// 显示上下文菜单
        /// </summary>
        /// <param name="vMenu">条件</param>
        /// <param name="vsMenuPath">路径格式【文件.导入人资】</param>
        /// <param name="vPoint">当前位置</param>
        /// <returns></returns>
        public static bool PopupContextMenu(MenuStrip vMenu, string vsMenuPath, Point vPoint)
        {
            // The path is split at its first '.', and the first segment is matched
            // case-insensitively against the main frame's top-level items, each of which must be a
            // ToolStripMenuItem for the loop's cast. At least two segments are needed, because a
            // single segment leaves an empty remainder that the next overload rejects. A '.' in
            // first position is not treated as a separator.
            if (!(vsMenuPath.Length > 0)) return false;
            //获取目标菜单项
            string strPath;
            if (!(vsMenuPath.IndexOf('.') > 0))
            {
                strPath = vsMenuPath;
                vsMenuPath = "";
            }
            else
            {
                strPath = vsMenuPath.Substring(0, vsMenuPath.IndexOf('.'));
                vsMenuPath = vsMenuPath.Substring(vsMenuPath.IndexOf('.') + 1);
            }
            foreach (ToolStripMenuItem m in MdiFrame.MainMenuStrip.Items)
            {
                if (string.Compare(m.Text, strPath, true) == 0)
                {
                    return PopupContextMenu(m, vsMenuPath, vPoint);
                }
            }
            return false;
        }
        /// <summary>
        /// Consumes one segment per call from vMenu's drop-down, skipping separators and other
        /// non-menu items, and the first matching caption wins. On the last segment it passes the
        /// matched item to the popup overload; otherwise it recurses. Returns false when a segment
        /// matches nothing.
        /// </summary>
        private static bool PopupContextMenu(ToolStripMenuItem vMenu, string vsMenuPath, Point vPoint)
        {
            if (!(vsMenuPath.Length > 0)) return false;
            //获取目标菜单项
            string strPath;
            if (!(vsMenuPath.IndexOf('.') > 0))
            {
                strPath = vsMenuPath;
                vsMenuPath = "";
            }
            else
            {
                strPath = vsMenuPath.Substring(0, vsMenuPath.IndexOf('.'));
                vsMenuPath = vsMenuPath.Substring(vsMenuPath.IndexOf('.') + 1);
            }
            foreach (ToolStripItem m in vMenu.DropDownItems)
            {
                if (m is ToolStripMenuItem)
                {
                    if (string.Compare(m.Text, strPath, true) == 0)
                    {
                        if (!(vsMenuPath.Length > 0)) return PopupContextMenu(m as ToolStripMenuItem, vPoint);
                        else return PopupContextMenu(m as ToolStripMenuItem, vsMenuPath, vPoint);
                    }
                }
            }
            return false;
        }
        private static bool PopupContextMenu(ToolStripMenuItem vMenu, Point vPoint)
        {
            // An item with children gets a fresh context menu of copies at vPoint. Each copy keeps
            // its source in Tag so lNewItem_Click can forward the click; item kinds other than
            // menu items and separators are left out. A leaf item is clicked directly. Either way
            // the result is true.
            if (vMenu.HasDropDownItems)
            {
                ContextMenuStrip ls = new ContextMenuStrip();
                foreach (ToolStripItem item in vMenu.DropDownItems)
                {
                    if (item is GALDADEXToolStripMenuItem)
                    {
                        GALDADEXToolStripMenuItem lNewItem = new GALDADEXToolStripMenuItem(item.Text);
                        lNewItem.Enabled = item.Enabled;
                        lNewItem.Tag = item;
                        lNewItem.Click += new EventHandler(lNewItem_Click);
                        lNewItem.ToolTipText = item.ToolTipText;
                        ls.Items.Add(lNewItem);
                    }
                    else if (item is ToolStripMenuItem)
                    {
                        ToolStripMenuItem lNewItem = new ToolStripMenuItem(item.Text);
                        lNewItem.Tag = item;
                        lNewItem.Enabled = item.Enabled;
                        lNewItem.Click += new EventHandler(lNewItem_Click);
                        lNewItem.ToolTipText = item.ToolTipText;
                        ls.Items.Add(lNewItem);
                    }
                    else if (item is ToolStripSeparator)
                    {
                        ToolStripSeparator lNewItem = new ToolStripSeparator();
                        ls.Items.Add(lNewItem);
                    }
                }
                // Disposed once closed, after the clicked item, if any, has run.
                ls.Closed += delegate { ls.BeginInvoke(new MethodInvoker(ls.Dispose)); };
                ls.Show(vPoint);
            }
            else vMenu.PerformClick();
            return true;
        }
        private static void  lNewItem_Click(object sender, EventArgs e)
        {
            // Relies on Tag holding the source item, as set when the popup copies were built;
            // PerformClick raises that item's own Click handlers.
            ToolStripMenuItem lNewItem = sender as ToolStripMenuItem;
            ToolStripMenuItem vMenu = lNewItem.Tag as ToolStripMenuItem;
            vMenu.PerformClick();
        }

        /// <summary>
        /// 播放声音文件
        /// </summary>
        /// <param name="vsSoundType">声音类型【鼠标按下】【鼠标移入】</param>
        public static void PlaySound(string vsSoundType)
        {
            string lsPath = "";
            try
            {
                // Settings are reloaded through appData on every call. The method returns silently
                // when sounds are off, when the type is neither of the two names, or when the
                // configured file does not exist. PlaySync blocks the calling thread until
                // playback ends.
                appData.GetPlaySound();
                if (!appData.PlaySound) return;
                System.Media.SoundPlayer player = new System.Media.SoundPlayer();
                switch (vsSoundType)
                {
                    case "鼠标移入":
                        player.SoundLocation = appData.SoundMouseEnter;
                        break;
                    case "鼠标按下":
                        player.SoundLocation = appData.SoundMouseDown;
                        break;
                    default:
                        return;
                }
                // Copied out so the catch block can append the path to its message.
                lsPath = player.SoundLocation;
                if (!File.Exists(lsPath))
                {
                    return;
                }
                player.SoundLocation = lsPath;
                player.PlaySync();
            }
            catch (Exception ex)
            {
                AppTools.ShowMessage("使用音效失败！\n" + ex.Message + lsPath);
            }
        }


        /// <summary>
        /// 判断指定的菜单项是否可用
        /// </summary>
        /// <param name="vMenu">菜单集</param>
        /// <param name="vsMenuPath">菜单的子菜单层次路径 【文件.导入人资】</param>
        /// <returns>指定的菜单项是否可用</returns>
        public static bool GetMenuEnable(MenuStrip vMenu, string vsMenuPath, ref string vsToolTip)
        {
            // Walks the same dotted path as PopupContextMenu but starts from vMenu's items. It
            // returns the leaf's Enabled flag and sets vsToolTip to the leaf's tooltip. Empty or
            // single-segment paths and unmatched segments return false and leave vsToolTip
            // unchanged, so false does not tell a disabled item from a missing one.
            if (!(vsMenuPath.Length > 0)) return false;
            //获取目标菜单项
            string strPath;
            if (!(vsMenuPath.IndexOf('.') > 0))
            {
                strPath = vsMenuPath;
                vsMenuPath = "";
            }
            else
            {
                strPath = vsMenuPath.Substring(0, vsMenuPath.IndexOf('.'));
                vsMenuPath = vsMenuPath.Substring(vsMenuPath.IndexOf('.') + 1);
            }
            foreach (System.Windows.Forms.ToolStripMenuItem m in vMenu.Items)
            {
                if (string.Compare(m.Text, strPath, true) == 0)
                {
                    return GetMenuEnable(m, vsMenuPath, ref vsToolTip);
                }
            }
            return false;
        }
        private static bool GetMenuEnable(ToolStripMenuItem vMenu, string vsMenuPath, ref string vsToolTip)
        {
            if (!(vsMenuPath.Length > 0)) return false;
            //获取目标菜单项
            string strPath;
            if (!(vsMenuPath.IndexOf('.') > 0))
            {
                strPath = vsMenuPath;
                vsMenuPath = "";
            }
            else
            {
                strPath = vsMenuPath.Substring(0, vsMenuPath.IndexOf('.'));
                vsMenuPath = vsMenuPath.Substring(vsMenuPath.IndexOf('.') + 1);
            }
            foreach (ToolStripItem m in vMenu.DropDownItems)
            {
                if (m is ToolStripMenuItem)
                {
                    if (string.Compare(m.Text, strPath, true) == 0)
                    {
                        if (!(vsMenuPath.Length > 0))
                        {
                            vsToolTip = m.ToolTipText;
                            return m.Enabled;
                        }
                        else return GetMenuEnable(m as ToolStripMenuItem, vsMenuPath, ref vsToolTip);
                    }
                }
            }
            return false;
        }


        /// <summary>
        /// 获取菜单的功能ID
        /// </summary>
        /// <param name="vsMenuTag">菜单的Tag 属性</param>
        /// <returns>功能ID ,如果不存在 ,则返回空串</returns>
        public static string GetMenuFuncId(string vsMenuTag)
        {
            // Returns the text between the first "[FuncId=" and the next "]"; for example,
            // "x[FuncId=A01]y" gives "A01". A tag without the marker gives "". A marker without a
            // later "]" makes Substring throw ArgumentOutOfRangeException.
            string lsMark = "[FuncId=";
            int pos = vsMenuTag.IndexOf(lsMark);
            if (pos < 0) return "";
            string ls = vsMenuTag.Substring(pos + lsMark.Length);
            pos = ls.IndexOf("]");
            ls = ls.Substring(0, pos);
            return ls;
        }


        public static bool FunctionEntry(string vsFuncName)
        {
            // Asks each registered Entry in list order, and the first that accepts vsFuncName ends
            // the search. That call is then recorded for OperatorId through appData, and the
            // navigator's history list is refreshed, which needs FrmNav set. When no entry
            // accepts, a message names the function and false is returned.
            foreach (Entry lEntry in EntryList)
            {
                if (lEntry.FuncEntry(vsFuncName))
                {
                    appData.AddFuncHistory(OperatorId, vsFuncName, "", vsFuncName);
                    FrmNav.RetrieveFuncHistoryList();
                    return true;
                }
            }
            ShowMessage("没有实现功能〖" + vsFuncName + "〗");
            return false;
        }

        /// <summary>
        /// 输入合法字符串,转换成数值型数据，如果字符串为空字符串或，则返回0
        /// </summary>
        /// <param name="vsDec">输入的字符串</param>
        /// <returns>转换后的数值</returns>
        public static decimal StringToDecimal(string vsDec)
        {
            decimal decResult;
            // decimal.TryParse uses the current culture's number format. Null, empty or unparsable
            // input yields 0 and never throws; for example, "12.50" gives 12.50 under a culture
            // whose decimal separator is '.'.
            if (!decimal.TryParse(vsDec, out decResult))
                decResult = 0;
            return decResult;
        }


        /// <summary>
        /// Registration order is priority order for FunctionEntry.
        /// </summary>
        public static List<Entry> EntryList = new List<Entry>();



        /// <summary>
        /// 颜色集合
        /// </summary>
        public static Color ActiveColor = Color.FromArgb ( 228 ,  48 ,   6);            //凸显
        public static Color DisableColor = Color.FromArgb(12632256);                     //禁用

        public static bool ShowHintMessage
        {
            get { return showHintMessage; }
            set { showHintMessage = value; }
        }
        private static bool showHintMessage = false;


        /// <summary>
        /// 外部资源存储
        /// </summary>
        private static List<AppRes> appRes = new List<AppRes>();

        /// <summary>
        /// 获取当前项目中外部资源
        /// </summary>
        /// <param name="vsItem"></param>
        /// <param name="vsValue"></param>
        /// <returns></returns>
        public static bool GetResValue(string vsItem,ref string vsValue)
        {
            // Providers are consulted newest first, because InsertAppRes puts each new one at
            // index 0. The first provider that reports the item wins.
            foreach(AppRes lAppRes in appRes)
            {
                if (lAppRes.GetItemValue(vsItem, ref vsValue)) return true;
            }
            return false;
        }

        /// <summary>
        /// 注入新的AppRes
        /// </summary>
        /// <param name="vAppRes"></param>
        public static void InsertAppRes(AppRes vAppRes)
        {
            // A provider already present (by Equals) is not added again and keeps its position.
            if (appRes.IndexOf(vAppRes) == -1) appRes.Insert(0, vAppRes);
        }


        /// <summary>
        /// 菜单调整
        /// </summary>
        /// <param name="mainMenu">菜单条</param>
        public static void AdjustMent(MenuStrip mainMenu)
        {
            // Adjustment items are collected from all providers, newest provider first, and
            // applied in that order. For the same menu item the last one applied, from the oldest
            // provider, therefore sets the tooltip and any non-empty text.
            List<AdjustMenuItem> lAdjustMenuItems = new List<AdjustMenuItem>();
            foreach (AppRes lAppRes in appRes)
            {
                lAdjustMenuItems.AddRange(lAppRes.GetAdjustMentItems());
            }
            //获取目标菜单项
            foreach (AdjustMenuItem lAdjustMenuItem in lAdjustMenuItems)
            {
                // Position is a dotted caption path. Its first segment picks top-level items, each
                // of which must be a ToolStripMenuItem, and a single segment makes that top-level
                // item itself the target.
                if (string.IsNullOrEmpty(lAdjustMenuItem.Position)) continue;

                string strPath;
                string strRes;
                if (!(lAdjustMenuItem.Position.IndexOf('.') > 0))
                {
                    strPath = lAdjustMenuItem.Position;
                    strRes = "";
                }
                else
                {
                    strPath = lAdjustMenuItem.Position.Substring(0, lAdjustMenuItem.Position.IndexOf('.'));
                    strRes = lAdjustMenuItem.Position.Substring(lAdjustMenuItem.Position.IndexOf('.') + 1);
                }
                foreach (ToolStripMenuItem m in mainMenu.Items)
                {
                    if (string.Compare(m.Text, strPath, true) == 0)
                    {
                        // GetMenuItem may create the last segment's item, so adjustments can add
                        // new menu entries. A missing middle segment gives null, and that item is
                        // skipped. Every top-level item with a matching caption is adjusted.
                        ToolStripMenuItem lMenuItem = GetMenuItem(m, strRes);
                        if (lMenuItem == null)
                        {
                            continue;
                        }
                        if (!string.IsNullOrEmpty(lAdjustMenuItem.Text))   //文字调整
                            lMenuItem.Text = lAdjustMenuItem.Text;

                        // The tooltip doubles as the function name: 通用菜单项点击事件 passes it to
                        // FunctionEntry when a created item is clicked.
                        lMenuItem.ToolTipText = lAdjustMenuItem.FuncName;

                        lMenuItem.Visible = !lAdjustMenuItem.Hide;
                    }
                }
            }
        }
        /// <summary>
        /// Finds a menu item by a dotted caption path below vMenu. When only the final part is
        /// missing, a new item is appended under vMenu and wired to the shared click handler. A
        /// missing middle part returns null; an empty path names vMenu itself.
        /// </summary>
        public static ToolStripMenuItem GetMenuItem(ToolStripMenuItem vMenu, string vsMenuPath)
        {
            string strPath;
            // IsCreate marks the last segment, the only one that may be created when it is
            // missing.
            bool IsCreate = false;
            if (!(vsMenuPath.Length > 0)) return vMenu;
            //获取目标菜单项

            if (!(vsMenuPath.IndexOf('.') > 0))
            {
                strPath = vsMenuPath;
                vsMenuPath = "";
                IsCreate = true;
            }
            else
            {
                strPath = vsMenuPath.Substring(0, vsMenuPath.IndexOf('.'));
                vsMenuPath = vsMenuPath.Substring(vsMenuPath.IndexOf('.') + 1);
            }
            // A matched last segment recurses with an empty path and so returns itself; the first
            // case-insensitive caption match wins.
            foreach (ToolStripItem m in vMenu.DropDownItems)
            {
                if (m is ToolStripMenuItem)
                {
                    if (string.Compare(m.Text, strPath, true) == 0)
                    {
                        return GetMenuItem(m as ToolStripMenuItem, vsMenuPath);

                    }
                }
            }

            if (IsCreate)
            {
                ToolStripMenuItem lMenuItem = new ToolStripMenuItem();
                lMenuItem.Text = strPath;
                vMenu.DropDownItems.Add(lMenuItem);
                lMenuItem.Click += new EventHandler(通用菜单项点击事件);
                return lMenuItem;
            }
            else return null;
        }

        /// <summary>
        /// Shared click handler for items created by GetMenuItem. It treats the sender's tooltip
        /// text as the function name, which AdjustMent fills from FuncName.
        /// </summary>
        public static void 通用菜单项点击事件(object sender, EventArgs e)
        {
            FunctionEntry((sender as ToolStripMenuItem).ToolTipText);
        }
    }
}
