using System;
using System.Data;
using System.ServiceModel;
using GALDADEX.Service.XXJL;
using Xunit;

namespace GALDADEX.Service.Tests
{
    /// <summary>the info client's proxy form: XmlSerializerFormat, actions http://tempuri.org/IInfoServer/X</summary>
    [ServiceContract(Name = "IInfoServer", Namespace = "http://tempuri.org/")]
    [XmlSerializerFormat]
    public interface IInfoClient
    {
        [OperationContract] string ConnectServer(string vsOperatorId, string vsDbName);
        [OperationContract] dsInfo GetInfoRecord(string vsWhere);
        [OperationContract] string SaveInfo(dsInfo vdsInfo);
        [OperationContract] int GetNewInfoCount(string vsWhere);
        [OperationContract] dsInfo GetGroupInfo(string vsOperatorId);
        [OperationContract] string SetInfoIsRead(dsInfo vdsInfo, string vsOperatorId);
        [OperationContract] dsInfo GetOperator(string vsWhere);
        [OperationContract] string CheckRight(string vsOpertorId, string vsFuncId);
        [OperationContract] dsInfo GetGroupInfoById(string vsGroupId);
        [OperationContract] dsInfo QueryGroupInfo(string vsOperatorId);
        [OperationContract] byte[] GetFileByte(string Fid, out decimal FLength);
        [OperationContract] string GetFlowSet(string vsFlowId, string vsFlowName, ref string vsState, ref string vsMemo);
        [OperationContract] string SetFlowSet(string vsFlowId, string vsFlowName, string vsState, string vsMemo);
    }

    [Collection("svc")]
    public class XxjlTests
    {
        private IInfoClient iClient = TestTools.Client<IInfoClient>("http://localhost:18123/GALDADEXInfoServer/InfoServer");
        private string A = TestTools.Uid("A"), B = TestTools.Uid("B"), C = TestTools.Uid("C");

        public XxjlTests()
        {
            foreach (string lsId in new[] { A, B, C })
                TestTools.Exec("insert into operator(operator_id,operator_name,dm,select_code,sign) values(@p0,@p1,@p0,@p0,'01')", lsId, "名" + lsId);
            Assert.Equal("", iClient.ConnectServer(A, "Drug"));
        }

        [Fact]
        public void MessageWithReadersAndFileIsNumberedReadMarkedAndFetched()
        {
            dsInfo ds = new dsInfo();
            dsInfo.InfoRecordRow r = ds.InfoRecord.NewInfoRecordRow();
            r.InfoId = "New"; r.FsrId = A; r.InfoContent = "你好"; r.FsDate = DateTime.Now;
            ds.InfoRecord.AddInfoRecordRow(r);
            foreach (string lsId in new[] { B, C })
            {
                dsInfo.InfoReaderRow rd = ds.InfoReader.NewInfoReaderRow();
                rd.InfoId = "New"; rd.CkrId = lsId;
                ds.InfoReader.AddInfoReaderRow(rd);
            }
            byte[] laFile = { 1, 2, 3, 0, 255 };
            dsInfo.InfoRecordFileRow f = ds.InfoRecordFile.NewInfoRecordFileRow();
            f.InfoId = "New"; f.FName = TestTools.Uid("f") + ".bin";
            ds.InfoRecordFile.AddInfoRecordFileRow(f);
            dsInfo.InfoRecordFileBlobRow b = ds.InfoRecordFileBlob.NewInfoRecordFileBlobRow();
            b.FName = f.FName; b.FBlob = laFile; b.FLength = laFile.Length;
            ds.InfoRecordFileBlob.AddInfoRecordFileBlobRow(b);
            Assert.Equal("", iClient.SaveInfo(ds));

            dsInfo lGot = iClient.GetInfoRecord(B); // B's unread messages
            Assert.Equal(1, lGot.InfoRecord.Count);
            Assert.NotEqual("New", lGot.InfoRecord[0].InfoId);
            Assert.Equal("你好|名" + A + "|名" + B + ";名" + C, lGot.InfoRecord[0].InfoContent + "|" + lGot.InfoRecord[0].FsrXm + "|" + lGot.InfoRecord[0].Reader);
            Assert.Equal(1, iClient.GetNewInfoCount(B));

            Assert.Equal("", iClient.SetInfoIsRead(lGot, B));
            Assert.Equal(0, iClient.GetNewInfoCount(B));
            Assert.Equal(1, iClient.GetNewInfoCount(C));

            // a new message saved with a dataset that still holds an earlier message's file: the file stays with its message
            dsInfo.InfoRecordRow r2 = lGot.InfoRecord.NewInfoRecordRow();
            r2.InfoId = "New"; r2.FsrId = A; r2.InfoContent = "再见"; r2.FsDate = DateTime.Now;
            lGot.InfoRecord.AddInfoRecordRow(r2);
            Assert.Equal("", iClient.SaveInfo(lGot));
            string lsDay = DateTime.Today.ToString("yyyy-MM-dd") + ";" + DateTime.Today.AddDays(1).ToString("yyyy-MM-dd");
            dsInfo lHistory = iClient.GetInfoRecord(B + ";" + lsDay + ";" + A); // B's messages of today with A
            Assert.Equal(lGot.InfoRecord[0].InfoId + "|" + lGot.InfoRecordFile[0].FId, lHistory.InfoRecord[0].InfoId + "|" + lHistory.InfoRecordFile[0].FId);
            // a request that fails tells the client no details, such as the SQL
            Assert.DoesNotContain("SELECT", Assert.ThrowsAny<FaultException>(() => iClient.GetInfoRecord(B + ";-;-")).Message);

            decimal ldLength;
            Assert.Equal(laFile, iClient.GetFileByte(lGot.InfoRecordFile[0].FId, out ldLength));
            Assert.Equal(5m, ldLength);
            Assert.Null(iClient.GetFileByte("none", out ldLength));
        }

        [Fact]
        public void GroupWithMembersIsSavedQueriedAndAMemberDeleted()
        {
            dsInfo ds = new dsInfo();
            dsInfo.ReaderGroupRow g = ds.ReaderGroup.NewReaderGroupRow();
            g.GroupName = "组" + A; g.OperatorId = A; g.DSort = 1;
            ds.ReaderGroup.AddReaderGroupRow(g);
            foreach (string lsId in new[] { B, C })
            {
                dsInfo.ReaderGroupMenRow m = ds.ReaderGroupMen.NewReaderGroupMenRow();
                m.GroupId = "GroupNewMen"; m.OperatorId = lsId; m.OperatorName = "名" + lsId;
                ds.ReaderGroupMen.AddReaderGroupMenRow(m);
            }
            Assert.Equal("", iClient.SaveInfo(ds));

            dsInfo lGroups = iClient.GetGroupInfo(A);
            Assert.Equal("组" + A, lGroups.ReaderGroup[0].GroupName);
            Assert.Equal(2, lGroups.ReaderGroupMen.Count);
            // a new group saved with a dataset that holds another group's members: they stay in their group
            dsInfo.ReaderGroupRow g2 = lGroups.ReaderGroup.NewReaderGroupRow();
            g2.GroupName = "组2" + A; g2.OperatorId = A; g2.DSort = 2;
            lGroups.ReaderGroup.AddReaderGroupRow(g2);
            Assert.Equal("", iClient.SaveInfo(lGroups));
            Assert.Equal("名" + B + ";名" + C, iClient.QueryGroupInfo(A).ReaderGroupQuery[0].Members);

            dsInfo lById = iClient.GetGroupInfoById(lGroups.ReaderGroup[0].GroupId);
            Assert.Equal(2, lById.ReaderGroupMen.Count);
            lById.ReaderGroupMen.Select("OperatorId = '" + B + "'")[0]["OperatorId"] = "删除";
            Assert.Equal("", iClient.SaveInfo(lById));
            lById = iClient.GetGroupInfoById(lGroups.ReaderGroup[0].GroupId);
            Assert.Equal(C, lById.ReaderGroupMen[0].OperatorId + (lById.ReaderGroupMen.Count == 1 ? "" : " and more"));
        }

        /// <summary>the operator sign (after the database sign) of the number a new message gets</summary>
        private string SignOfNewMessage()
        {
            dsInfo ds = new dsInfo();
            dsInfo.InfoRecordRow r = ds.InfoRecord.NewInfoRecordRow();
            r.InfoId = "New"; r.FsrId = A; r.InfoContent = "号"; r.FsDate = DateTime.Now;
            ds.InfoRecord.AddInfoRecordRow(r);
            dsInfo.InfoReaderRow rd = ds.InfoReader.NewInfoReaderRow();
            rd.InfoId = "New"; rd.CkrId = TestTools.Uid("R") + ds.GetHashCode();
            ds.InfoReader.AddInfoReaderRow(rd);
            Assert.Equal("", iClient.SaveInfo(ds));
            return iClient.GetInfoRecord(rd.CkrId).InfoRecord[0].InfoId.Substring(2, 2);
        }

        [Fact]
        public void NewNumbersCarryTheOperatorsSignOrZZWithoutHisRow()
        {
            Assert.Equal("01", SignOfNewMessage());
            Assert.Equal("", iClient.ConnectServer(TestTools.Uid("none"), "Drug")); // no such operator: sign ZZ
            Assert.Equal("ZZ", SignOfNewMessage());
        }

        [Fact]
        public void FlowSetIsInsertedUpdatedReadBackAndAnUnknownIdRefused()
        {
            string lsFlow = TestTools.Uid("流程"), lsState = "", lsMemo = "";
            Assert.Equal("", iClient.SetFlowSet(lsFlow, "短信", "N", "新"));
            Assert.Equal("", iClient.SetFlowSet(lsFlow, "短信", "Y", "改"));
            Assert.Equal("", iClient.GetFlowSet(lsFlow, "", ref lsState, ref lsMemo));
            Assert.Equal("Y|改", lsState + "|" + lsMemo);
            Assert.Equal("没有此流程〖none〗！", iClient.GetFlowSet("none", "", ref lsState, ref lsMemo));
        }

        [Fact]
        public void OperatorsAndRights()
        {
            dsInfo ds = iClient.GetOperator(B);
            Assert.Equal("名" + B + "|N", ds._operator[0].operator_name + "|" + ds._operator[0].Choosed);

            string lsFunc = TestTools.Uid("F");
            TestTools.Exec("insert into sysFunc(function_id,function_name) values(@p0,@p1)", lsFunc, "消息");
            TestTools.Exec("insert into operator_function(operator_id,function_id,auth_right) values(@p0,@p1,'Y')", A, lsFunc);
            TestTools.Exec("insert into operator_function(operator_id,function_id,auth_right) values(@p0,@p1,'N')", B, lsFunc);
            Assert.Equal("", iClient.CheckRight(A, lsFunc));
            Assert.Equal("对不起，你无此权限〖消息(" + lsFunc + ")〗！", iClient.CheckRight(B, lsFunc));
            Assert.Equal("对不起，你无此权限〖" + lsFunc + "〗！", iClient.CheckRight(C, lsFunc));
        }
    }
}
