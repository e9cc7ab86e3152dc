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
        private IInfoClient iClient = T.Client<IInfoClient>("http://localhost:18123/GALDADEXInfoServer/InfoServer");
        private string A = T.Uid("A"), B = T.Uid("B"), C = T.Uid("C");

        public XxjlTests()
        {
            foreach (string lsId in new[] { A, B, C })
                T.Exec("insert into operator(operator_id,operator_name,dm,select_code,sign) values(@p0,@p1,@p0,@p0,'01')", lsId, "名" + lsId);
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
            f.InfoId = "New"; f.FName = T.Uid("f") + ".bin";
            ds.InfoRecordFile.AddInfoRecordFileRow(f);
            dsInfo.InfoRecordFileBlobRow b = ds.InfoRecordFileBlob.NewInfoRecordFileBlobRow();
            b.FName = f.FName; b.FBlob = laFile; b.FLength = laFile.Length;
            ds.InfoRecordFileBlob.AddInfoRecordFileBlobRow(b);
            Assert.Equal("", iClient.SaveInfo(ds));

            string lsUnread = " and a.InfoId in (select InfoId from InfoReader where CkrId = '" + B + "' and IsRead = 'N') ";
            dsInfo lGot = iClient.GetInfoRecord(lsUnread);
            Assert.Equal(1, lGot.InfoRecord.Count);
            Assert.NotEqual("New", lGot.InfoRecord[0].InfoId);
            Assert.Equal("你好|名" + A + "|名" + B + ";名" + C, lGot.InfoRecord[0].InfoContent + "|" + lGot.InfoRecord[0].FsrXm + "|" + lGot.InfoRecord[0].Reader);
            Assert.Equal(1, iClient.GetNewInfoCount(lsUnread));

            Assert.Equal("", iClient.SetInfoIsRead(lGot, B));
            Assert.Equal(0, iClient.GetNewInfoCount(lsUnread));
            Assert.Equal(1, iClient.GetNewInfoCount(lsUnread.Replace(B, C)));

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
            Assert.Equal("名" + B + ";名" + C, iClient.QueryGroupInfo(A).ReaderGroupQuery[0].Members);

            dsInfo lById = iClient.GetGroupInfoById(lGroups.ReaderGroup[0].GroupId);
            Assert.Equal(2, lById.ReaderGroupMen.Count);
            lById.ReaderGroupMen.Select("OperatorId = '" + B + "'")[0]["OperatorId"] = "删除";
            Assert.Equal("", iClient.SaveInfo(lById));
            lById = iClient.GetGroupInfoById(lGroups.ReaderGroup[0].GroupId);
            Assert.Equal(C, lById.ReaderGroupMen[0].OperatorId + (lById.ReaderGroupMen.Count == 1 ? "" : " and more"));
        }

        [Fact]
        public void FlowSetIsInsertedUpdatedReadBackAndAnUnknownIdRefused()
        {
            string lsFlow = T.Uid("流程"), lsState = "", lsMemo = "";
            Assert.Equal("", iClient.SetFlowSet(lsFlow, "短信", "N", "新"));
            Assert.Equal("", iClient.SetFlowSet(lsFlow, "短信", "Y", "改"));
            Assert.Equal("", iClient.GetFlowSet(lsFlow, "", ref lsState, ref lsMemo));
            Assert.Equal("Y|改", lsState + "|" + lsMemo);
            Assert.Equal("没有此流程〖none〗！", iClient.GetFlowSet("none", "", ref lsState, ref lsMemo));
        }

        [Fact]
        public void OperatorsAndRights()
        {
            dsInfo ds = iClient.GetOperator(" and operator_id = '" + B + "' ");
            Assert.Equal("名" + B + "|N", ds._operator[0].operator_name + "|" + ds._operator[0].Choosed);

            string lsFunc = T.Uid("F");
            T.Exec("insert into sysFunc(function_id,function_name) values(@p0,@p1)", lsFunc, "消息");
            T.Exec("insert into operator_function(operator_id,function_id,auth_right) values(@p0,@p1,'Y')", A, lsFunc);
            T.Exec("insert into operator_function(operator_id,function_id,auth_right) values(@p0,@p1,'N')", B, lsFunc);
            Assert.Equal("", iClient.CheckRight(A, lsFunc));
            Assert.Equal("对不起，你无此权限〖消息(" + lsFunc + ")〗！", iClient.CheckRight(B, lsFunc));
            Assert.Equal("对不起，你无此权限〖" + lsFunc + "〗！", iClient.CheckRight(C, lsFunc));
        }
    }
}
