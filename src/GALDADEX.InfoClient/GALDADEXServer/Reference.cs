using System.Diagnostics;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.ComponentModel;
using System.Xml;
namespace GALDADEX.InfoClient.GALDADEXServer {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="SetFlowSetResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class SetFlowSetResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string SetFlowSetResult;
        
        public SetFlowSetResponse() {
        }
        
        public SetFlowSetResponse(string SetFlowSetResult) {
            this.SetFlowSetResult = SetFlowSetResult;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetGroupInfoById", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetGroupInfoByIdRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string vsGroupId;
        
        public GetGroupInfoByIdRequest() {
        }
        
        public GetGroupInfoByIdRequest(string vsGroupId) {
            this.vsGroupId = vsGroupId;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetGroupInfoByIdResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetGroupInfoByIdResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public dsInfo GetGroupInfoByIdResult;
        
        public GetGroupInfoByIdResponse() {
        }
        
        public GetGroupInfoByIdResponse(dsInfo GetGroupInfoByIdResult) {
            this.GetGroupInfoByIdResult = GetGroupInfoByIdResult;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="QueryGroupInfo", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class QueryGroupInfoRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string vsOperatorId;
        
        public QueryGroupInfoRequest() {
        }
        
        public QueryGroupInfoRequest(string vsOperatorId) {
            this.vsOperatorId = vsOperatorId;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="QueryGroupInfoResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class QueryGroupInfoResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public dsInfo QueryGroupInfoResult;
        
        public QueryGroupInfoResponse() {
        }
        
        public QueryGroupInfoResponse(dsInfo QueryGroupInfoResult) {
            this.QueryGroupInfoResult = QueryGroupInfoResult;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetFileByte", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetFileByteRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Fid;
        
        public GetFileByteRequest() {
        }
        
        public GetFileByteRequest(string Fid) {
            this.Fid = Fid;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetFileByteResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetFileByteResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary", IsNullable=true)]
        public byte[] GetFileByteResult;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public decimal FLength;
        
        public GetFileByteResponse() {
        }
        
        public GetFileByteResponse(byte[] GetFileByteResult, decimal FLength) {
            this.GetFileByteResult = GetFileByteResult;
            this.FLength = FLength;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class InfoServerClient : System.ServiceModel.ClientBase<IInfoServer>, IInfoServer {
        
        public InfoServerClient() {
        }
        
        public InfoServerClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public InfoServerClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public InfoServerClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public InfoServerClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ConnectServerResponse IInfoServer.ConnectServer(ConnectServerRequest request) {
            return base.Channel.ConnectServer(request);
        }
        
        public string ConnectServer(string vsOperatorId, string vsDbName) {
            ConnectServerRequest inValue = new ConnectServerRequest();
            inValue.vsOperatorId = vsOperatorId;
            inValue.vsDbName = vsDbName;
            ConnectServerResponse retVal = ((IInfoServer)(this)).ConnectServer(inValue);
            return retVal.ConnectServerResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetInfoRecordResponse IInfoServer.GetInfoRecord(GetInfoRecordRequest request) {
            return base.Channel.GetInfoRecord(request);
        }
        
        public dsInfo GetInfoRecord(string vsWhere) {
            GetInfoRecordRequest inValue = new GetInfoRecordRequest();
            inValue.vsWhere = vsWhere;
            GetInfoRecordResponse retVal = ((IInfoServer)(this)).GetInfoRecord(inValue);
            return retVal.GetInfoRecordResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        SaveInfoResponse IInfoServer.SaveInfo(SaveInfoRequest request) {
            return base.Channel.SaveInfo(request);
        }
        
        public string SaveInfo(dsInfo vdsInfo) {
            SaveInfoRequest inValue = new SaveInfoRequest();
            inValue.vdsInfo = vdsInfo;
            SaveInfoResponse retVal = ((IInfoServer)(this)).SaveInfo(inValue);
            return retVal.SaveInfoResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetNewInfoCountResponse IInfoServer.GetNewInfoCount(GetNewInfoCountRequest request) {
            return base.Channel.GetNewInfoCount(request);
        }
        
        public int GetNewInfoCount(string vsWhere) {
            GetNewInfoCountRequest inValue = new GetNewInfoCountRequest();
            inValue.vsWhere = vsWhere;
            GetNewInfoCountResponse retVal = ((IInfoServer)(this)).GetNewInfoCount(inValue);
            return retVal.GetNewInfoCountResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetGroupInfoResponse IInfoServer.GetGroupInfo(GetGroupInfoRequest request) {
            return base.Channel.GetGroupInfo(request);
        }
        
        public dsInfo GetGroupInfo(string vsOperatorId) {
            GetGroupInfoRequest inValue = new GetGroupInfoRequest();
            inValue.vsOperatorId = vsOperatorId;
            GetGroupInfoResponse retVal = ((IInfoServer)(this)).GetGroupInfo(inValue);
            return retVal.GetGroupInfoResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        SetInfoIsReadResponse IInfoServer.SetInfoIsRead(SetInfoIsReadRequest request) {
            return base.Channel.SetInfoIsRead(request);
        }
        
        public string SetInfoIsRead(dsInfo vdsInfo, string vsOperatorId) {
            SetInfoIsReadRequest inValue = new SetInfoIsReadRequest();
            inValue.vdsInfo = vdsInfo;
            inValue.vsOperatorId = vsOperatorId;
            SetInfoIsReadResponse retVal = ((IInfoServer)(this)).SetInfoIsRead(inValue);
            return retVal.SetInfoIsReadResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetOperatorResponse IInfoServer.GetOperator(GetOperatorRequest request) {
            return base.Channel.GetOperator(request);
        }
        
        public dsInfo GetOperator(string vsWhere) {
            GetOperatorRequest inValue = new GetOperatorRequest();
            inValue.vsWhere = vsWhere;
            GetOperatorResponse retVal = ((IInfoServer)(this)).GetOperator(inValue);
            return retVal.GetOperatorResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        CheckRightResponse IInfoServer.CheckRight(CheckRightRequest request) {
            return base.Channel.CheckRight(request);
        }
        
        public string CheckRight(string vsOpertorId, string vsFuncId) {
            CheckRightRequest inValue = new CheckRightRequest();
            inValue.vsOpertorId = vsOpertorId;
            inValue.vsFuncId = vsFuncId;
            CheckRightResponse retVal = ((IInfoServer)(this)).CheckRight(inValue);
            return retVal.CheckRightResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetFlowSetResponse IInfoServer.GetFlowSet(GetFlowSetRequest request) {
            return base.Channel.GetFlowSet(request);
        }
        
        public string GetFlowSet(string vsFlowId, string vsFlowName, ref string vsState, ref string vsMemo) {
            GetFlowSetRequest inValue = new GetFlowSetRequest();
            inValue.vsFlowId = vsFlowId;
            inValue.vsFlowName = vsFlowName;
            inValue.vsState = vsState;
            inValue.vsMemo = vsMemo;
            GetFlowSetResponse retVal = ((IInfoServer)(this)).GetFlowSet(inValue);
            vsState = retVal.vsState;
            vsMemo = retVal.vsMemo;
            return retVal.GetFlowSetResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        SetFlowSetResponse IInfoServer.SetFlowSet(SetFlowSetRequest request) {
            return base.Channel.SetFlowSet(request);
        }
        
        public string SetFlowSet(string vsFlowId, string vsFlowName, string vsState, string vsMemo) {
            SetFlowSetRequest inValue = new SetFlowSetRequest();
            inValue.vsFlowId = vsFlowId;
            inValue.vsFlowName = vsFlowName;
            inValue.vsState = vsState;
            inValue.vsMemo = vsMemo;
            SetFlowSetResponse retVal = ((IInfoServer)(this)).SetFlowSet(inValue);
            return retVal.SetFlowSetResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetGroupInfoByIdResponse IInfoServer.GetGroupInfoById(GetGroupInfoByIdRequest request) {
            return base.Channel.GetGroupInfoById(request);
        }
        
        public dsInfo GetGroupInfoById(string vsGroupId) {
            GetGroupInfoByIdRequest inValue = new GetGroupInfoByIdRequest();
            inValue.vsGroupId = vsGroupId;
            GetGroupInfoByIdResponse retVal = ((IInfoServer)(this)).GetGroupInfoById(inValue);
            return retVal.GetGroupInfoByIdResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        QueryGroupInfoResponse IInfoServer.QueryGroupInfo(QueryGroupInfoRequest request) {
            return base.Channel.QueryGroupInfo(request);
        }
        
        public dsInfo QueryGroupInfo(string vsOperatorId) {
            QueryGroupInfoRequest inValue = new QueryGroupInfoRequest();
            inValue.vsOperatorId = vsOperatorId;
            QueryGroupInfoResponse retVal = ((IInfoServer)(this)).QueryGroupInfo(inValue);
            return retVal.QueryGroupInfoResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetFileByteResponse IInfoServer.GetFileByte(GetFileByteRequest request) {
            return base.Channel.GetFileByte(request);
        }
        
        public byte[] GetFileByte(string Fid, out decimal FLength) {
            GetFileByteRequest inValue = new GetFileByteRequest();
            inValue.Fid = Fid;
            GetFileByteResponse retVal = ((IInfoServer)(this)).GetFileByte(inValue);
            FLength = retVal.FLength;
            return retVal.GetFileByteResult;
        }
    }
}
