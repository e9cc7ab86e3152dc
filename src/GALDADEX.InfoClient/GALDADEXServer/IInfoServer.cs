namespace GALDADEX.InfoClient.GALDADEXServer {
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="GALDADEXServer.IInfoServer")]
    public interface IInfoServer {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IInfoServer/ConnectServer", ReplyAction="http://tempuri.org/IInfoServer/ConnectServerResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        ConnectServerResponse ConnectServer(ConnectServerRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IInfoServer/GetInfoRecord", ReplyAction="http://tempuri.org/IInfoServer/GetInfoRecordResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        GetInfoRecordResponse GetInfoRecord(GetInfoRecordRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IInfoServer/SaveInfo", ReplyAction="http://tempuri.org/IInfoServer/SaveInfoResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        SaveInfoResponse SaveInfo(SaveInfoRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IInfoServer/GetNewInfoCount", ReplyAction="http://tempuri.org/IInfoServer/GetNewInfoCountResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        GetNewInfoCountResponse GetNewInfoCount(GetNewInfoCountRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IInfoServer/GetGroupInfo", ReplyAction="http://tempuri.org/IInfoServer/GetGroupInfoResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        GetGroupInfoResponse GetGroupInfo(GetGroupInfoRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IInfoServer/SetInfoIsRead", ReplyAction="http://tempuri.org/IInfoServer/SetInfoIsReadResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        SetInfoIsReadResponse SetInfoIsRead(SetInfoIsReadRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IInfoServer/GetOperator", ReplyAction="http://tempuri.org/IInfoServer/GetOperatorResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        GetOperatorResponse GetOperator(GetOperatorRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IInfoServer/CheckRight", ReplyAction="http://tempuri.org/IInfoServer/CheckRightResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        CheckRightResponse CheckRight(CheckRightRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IInfoServer/GetFlowSet", ReplyAction="http://tempuri.org/IInfoServer/GetFlowSetResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        GetFlowSetResponse GetFlowSet(GetFlowSetRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IInfoServer/SetFlowSet", ReplyAction="http://tempuri.org/IInfoServer/SetFlowSetResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        SetFlowSetResponse SetFlowSet(SetFlowSetRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IInfoServer/GetGroupInfoById", ReplyAction="http://tempuri.org/IInfoServer/GetGroupInfoByIdResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        GetGroupInfoByIdResponse GetGroupInfoById(GetGroupInfoByIdRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IInfoServer/QueryGroupInfo", ReplyAction="http://tempuri.org/IInfoServer/QueryGroupInfoResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        QueryGroupInfoResponse QueryGroupInfo(QueryGroupInfoRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IInfoServer/GetFileByte", ReplyAction="http://tempuri.org/IInfoServer/GetFileByteResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        GetFileByteResponse GetFileByte(GetFileByteRequest request);
    }
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ServiceModel.MessageContractAttribute(WrapperName="ConnectServer", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class ConnectServerRequest {
        
        /// <summary>
        /// Order fixes the position of each element in the wrapped message body.
        /// </summary>
        [global::System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        [global::System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string vsOperatorId;
        
        [global::System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        [global::System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string vsDbName;
        
        public ConnectServerRequest() {
        }
        
        public ConnectServerRequest(string vsOperatorId, string vsDbName) {
            this.vsOperatorId = vsOperatorId;
            this.vsDbName = vsDbName;
        }
    }
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ServiceModel.MessageContractAttribute(WrapperName="ConnectServerResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class ConnectServerResponse {
        
        [global::System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        [global::System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string ConnectServerResult;
        
        public ConnectServerResponse() {
        }
        
        public ConnectServerResponse(string ConnectServerResult) {
            this.ConnectServerResult = ConnectServerResult;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetInfoRecord", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetInfoRecordRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string vsWhere;
        
        public GetInfoRecordRequest() {
        }
        
        public GetInfoRecordRequest(string vsWhere) {
            this.vsWhere = vsWhere;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetInfoRecordResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetInfoRecordResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public dsInfo GetInfoRecordResult;
        
        public GetInfoRecordResponse() {
        }
        
        public GetInfoRecordResponse(dsInfo GetInfoRecordResult) {
            this.GetInfoRecordResult = GetInfoRecordResult;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="SaveInfo", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class SaveInfoRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public dsInfo vdsInfo;
        
        public SaveInfoRequest() {
        }
        
        public SaveInfoRequest(dsInfo vdsInfo) {
            this.vdsInfo = vdsInfo;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="SaveInfoResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class SaveInfoResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string SaveInfoResult;
        
        public SaveInfoResponse() {
        }
        
        public SaveInfoResponse(string SaveInfoResult) {
            this.SaveInfoResult = SaveInfoResult;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetNewInfoCount", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetNewInfoCountRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string vsWhere;
        
        public GetNewInfoCountRequest() {
        }
        
        public GetNewInfoCountRequest(string vsWhere) {
            this.vsWhere = vsWhere;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetNewInfoCountResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetNewInfoCountResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public int GetNewInfoCountResult;
        
        public GetNewInfoCountResponse() {
        }
        
        public GetNewInfoCountResponse(int GetNewInfoCountResult) {
            this.GetNewInfoCountResult = GetNewInfoCountResult;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetGroupInfo", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetGroupInfoRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string vsOperatorId;
        
        public GetGroupInfoRequest() {
        }
        
        public GetGroupInfoRequest(string vsOperatorId) {
            this.vsOperatorId = vsOperatorId;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetGroupInfoResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetGroupInfoResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public dsInfo GetGroupInfoResult;
        
        public GetGroupInfoResponse() {
        }
        
        public GetGroupInfoResponse(dsInfo GetGroupInfoResult) {
            this.GetGroupInfoResult = GetGroupInfoResult;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="SetInfoIsRead", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class SetInfoIsReadRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public dsInfo vdsInfo;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string vsOperatorId;
        
        public SetInfoIsReadRequest() {
        }
        
        public SetInfoIsReadRequest(dsInfo vdsInfo, string vsOperatorId) {
            this.vdsInfo = vdsInfo;
            this.vsOperatorId = vsOperatorId;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="SetInfoIsReadResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class SetInfoIsReadResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string SetInfoIsReadResult;
        
        public SetInfoIsReadResponse() {
        }
        
        public SetInfoIsReadResponse(string SetInfoIsReadResult) {
            this.SetInfoIsReadResult = SetInfoIsReadResult;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetOperator", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetOperatorRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string vsWhere;
        
        public GetOperatorRequest() {
        }
        
        public GetOperatorRequest(string vsWhere) {
            this.vsWhere = vsWhere;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetOperatorResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetOperatorResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public dsInfo GetOperatorResult;
        
        public GetOperatorResponse() {
        }
        
        public GetOperatorResponse(dsInfo GetOperatorResult) {
            this.GetOperatorResult = GetOperatorResult;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="CheckRight", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class CheckRightRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string vsOpertorId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string vsFuncId;
        
        public CheckRightRequest() {
        }
        
        public CheckRightRequest(string vsOpertorId, string vsFuncId) {
            this.vsOpertorId = vsOpertorId;
            this.vsFuncId = vsFuncId;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="CheckRightResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class CheckRightResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string CheckRightResult;
        
        public CheckRightResponse() {
        }
        
        public CheckRightResponse(string CheckRightResult) {
            this.CheckRightResult = CheckRightResult;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetFlowSet", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetFlowSetRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string vsFlowId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string vsFlowName;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=2)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string vsState;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=3)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string vsMemo;
        
        public GetFlowSetRequest() {
        }
        
        public GetFlowSetRequest(string vsFlowId, string vsFlowName, string vsState, string vsMemo) {
            this.vsFlowId = vsFlowId;
            this.vsFlowName = vsFlowName;
            this.vsState = vsState;
            this.vsMemo = vsMemo;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetFlowSetResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetFlowSetResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string GetFlowSetResult;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string vsState;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=2)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string vsMemo;
        
        public GetFlowSetResponse() {
        }
        
        public GetFlowSetResponse(string GetFlowSetResult, string vsState, string vsMemo) {
            this.GetFlowSetResult = GetFlowSetResult;
            this.vsState = vsState;
            this.vsMemo = vsMemo;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="SetFlowSet", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class SetFlowSetRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string vsFlowId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string vsFlowName;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=2)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string vsState;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=3)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string vsMemo;
        
        public SetFlowSetRequest() {
        }
        
        public SetFlowSetRequest(string vsFlowId, string vsFlowName, string vsState, string vsMemo) {
            this.vsFlowId = vsFlowId;
            this.vsFlowName = vsFlowName;
            this.vsState = vsState;
            this.vsMemo = vsMemo;
        }
    }
}
