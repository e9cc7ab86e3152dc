using System;
using System.Configuration;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using GALDADEX.Pub;

namespace GALDADEX.InfoClient
{
    /// <summary>
    /// 信息交流服务的客户端：连接服务并包装服务代理
    /// </summary>
    public class ServerClient
    {
        /// <summary>
        /// 数据库名称（帐套），由启动参数给出
        /// </summary>
        public static string DbName = "";

        // 每次调用连接服务，用完关闭；调用时不用窗体的同步上下文（Mono 会把连接的释放排到窗体消息循环，
        // 窗体线程等待时连接用尽）
        private T Call<T>(Func<GALDADEXServer.InfoServerClient, T> vCall)
        {
            SynchronizationContext lContext = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(null);
            GALDADEXServer.InfoServerClient lServer = new GALDADEXServer.InfoServerClient();
            try
            {
                lServer.ConnectServer(AppTools.OperatorId, DbName);
                T lResult = vCall(lServer);
                lServer.Close();
                return lResult;
            }
            catch
            {
                lServer.Abort();
                throw;
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(lContext);
            }
        }

        /// <summary>
        /// 获取全部操作员
        /// </summary>
        public GALDADEXServer.dsInfo GetCkzOperator()
        {
            return Call(s => s.GetOperator(""));
        }

        /// <summary>
        /// 发送信息：成功返回空串，否则返回错误信息
        /// </summary>
        public string SendInfo(string vsInfo, GALDADEXServer.dsInfo.ReaderGroupMenDataTable vdtMembers, ListView.ListViewItemCollection vFiles)
        {
            try
            {
                GALDADEXServer.dsInfo dsSend = new GALDADEXServer.dsInfo();
                GALDADEXServer.dsInfo.InfoRecordRow drInfo = dsSend.InfoRecord.NewInfoRecordRow();
                drInfo.InfoId = "New";
                drInfo.FsrId = AppTools.OperatorId;
                drInfo.FsDate = DateTime.Now;
                drInfo.InfoContent = vsInfo;
                dsSend.InfoRecord.AddInfoRecordRow(drInfo);
                // 发信人也是查看者
                this.AddReader(dsSend, AppTools.OperatorId);
                foreach (GALDADEXServer.dsInfo.ReaderGroupMenRow drMember in vdtMembers.Rows)
                {
                    if (string.Compare(drMember.OperatorId.Trim(), AppTools.OperatorId, true) == 0) continue;
                    this.AddReader(dsSend, drMember.OperatorId.Trim());
                }
                foreach (ListViewItem li in vFiles)
                {
                    byte[] lbFile = File.ReadAllBytes(li.Text);
                    // 附件名加时间前缀，以免同名附件互相覆盖
                    string lsFName = DateTime.Now.ToString("yyyyMMddHHmmssfff") + "_" + Path.GetFileName(li.Text);
                    GALDADEXServer.dsInfo.InfoRecordFileRow drFile = dsSend.InfoRecordFile.NewInfoRecordFileRow();
                    drFile.InfoId = "New";
                    drFile.FName = lsFName;
                    dsSend.InfoRecordFile.AddInfoRecordFileRow(drFile);
                    GALDADEXServer.dsInfo.InfoRecordFileBlobRow drBlob = dsSend.InfoRecordFileBlob.NewInfoRecordFileBlobRow();
                    drBlob.FName = lsFName;
                    drBlob.FBlob = lbFile;
                    drBlob.FLength = lbFile.Length;
                    dsSend.InfoRecordFileBlob.AddInfoRecordFileBlobRow(drBlob);
                }
                return Call(s => s.SaveInfo(dsSend));
            }
            catch (Exception ex)
            {
                return "发送信息失败！" + ex.Message;
            }
        }

        private void AddReader(GALDADEXServer.dsInfo vdsSend, string vsOperatorId)
        {
            GALDADEXServer.dsInfo.InfoReaderRow drReader = vdsSend.InfoReader.NewInfoReaderRow();
            drReader.InfoId = "New";
            drReader.CkrId = vsOperatorId;
            drReader.IsRead = "N";
            vdsSend.InfoReader.AddInfoReaderRow(drReader);
        }

        /// <summary>
        /// 获取当前操作员未读的信息
        /// </summary>
        public GALDADEXServer.dsInfo GetInfoRecord()
        {
            return Call(s => s.GetInfoRecord(AppTools.OperatorId));
        }

        /// <summary>
        /// 获取当前操作员某段时间的信息；对方为空时不限
        /// </summary>
        public GALDADEXServer.dsInfo GetInfoHistory(DateTime vdtStart, DateTime vdtEnd, string vsOtherId)
        {
            // 查看者;开始日期;结束日期(不含);对方
            string lsWhere = AppTools.OperatorId + ";" + vdtStart.ToString("yyyy-MM-dd") + ";" + vdtEnd.AddDays(1).ToString("yyyy-MM-dd") + ";" + vsOtherId;
            return Call(s => s.GetInfoRecord(lsWhere));
        }

        /// <summary>
        /// 设置信息为已读，成功返回true
        /// </summary>
        public bool SetInfoIsRead(GALDADEXServer.dsInfo vdsInfo)
        {
            return Call(s => s.SetInfoIsRead(vdsInfo, AppTools.OperatorId)) == "";
        }

        public GALDADEXServer.dsInfo GetGroupInfo()
        {
            return Call(s => s.GetGroupInfo(AppTools.OperatorId));
        }

        public GALDADEXServer.dsInfo GetGroupInfoById(string vsGroupId)
        {
            return Call(s => s.GetGroupInfoById(vsGroupId));
        }

        public GALDADEXServer.dsInfo QueryGroupInfo()
        {
            return Call(s => s.QueryGroupInfo(AppTools.OperatorId));
        }

        public string SaveInfo(GALDADEXServer.dsInfo vdsInfo)
        {
            return Call(s => s.SaveInfo(vdsInfo));
        }

        public byte[] GetFileByte(string vsFId)
        {
            decimal ldLength;
            return Call(s => s.GetFileByte(vsFId, out ldLength));
        }

        /// <summary>
        /// 检查新信息的间隔（单位100毫秒），未设置时为50
        /// </summary>
        public int GetJcjg()
        {
            int liJcjg;
            if (!int.TryParse(ConfigurationManager.AppSettings["Jcjg"], out liJcjg)) liJcjg = 50;
            return liJcjg;
        }
    }
}
