namespace GALDADEX.InfoClient
{
    using System;
    using System.Windows.Forms;
    using GALDADEX.Pub;

    internal static class Program
    {
        /// <summary>
        /// 应用程序的主入口点：参数为操作员代码和数据库名称
        /// </summary>
        [STAThread]
        private static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            if (args.Length < 2)
            {
                string lsUsage = "用法：GALDADEX.InfoClient.exe <操作员代码> <数据库名称>";
                Console.WriteLine(lsUsage);
                AppTools.ShowMessage(lsUsage);
                return;
            }
            AppTools.OperatorId = args[0];
            ServerClient.DbName = args[1];
            Application.Run(new FrmClient());
        }
    }
}
