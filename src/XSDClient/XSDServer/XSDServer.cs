namespace XSDClient.XSDServer {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="XSDServer.IDogServer")]
    public interface IDogServer {
        
        // CODEGEN: 命名空间 http://tempuri.org/ 的元素 vInfo 以后生成的消息协定 LogonRequest 未标记为 nillable
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDogServer/Logon", ReplyAction="http://tempuri.org/IDogServer/LogonResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        LogonResponse Logon(LogonRequest request);
        
        // CODEGEN: 命名空间 http://tempuri.org/ 的元素 vsLogSn 以后生成的消息协定 LogoutRequest 未标记为 nillable
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDogServer/Logout", ReplyAction="http://tempuri.org/IDogServer/LogoutResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        LogoutResponse Logout(LogoutRequest request);
        
        // CODEGEN: 命名空间 http://tempuri.org/ 的元素 vRegInfo 以后生成的消息协定 VerifyRequest 未标记为 nillable
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDogServer/Verify", ReplyAction="http://tempuri.org/IDogServer/VerifyResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        VerifyResponse Verify(VerifyRequest request);
        
        // CODEGEN: 命名空间 http://tempuri.org/ 的元素 vsLogSn 以后生成的消息协定 VisitServerRequest 未标记为 nillable
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDogServer/VisitServer", ReplyAction="http://tempuri.org/IDogServer/VisitServerResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        VisitServerResponse VisitServer(VisitServerRequest request);
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="Logon", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class LogonRequest {
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public dsServer vInfo;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public string vsRand;
        
        public LogonRequest() {
        }
        
        public LogonRequest(dsServer vInfo, string vsRand) {
            this.vInfo = vInfo;
            this.vsRand = vsRand;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="LogonResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class LogonResponse {
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public string LogonResult;
        
        public LogonResponse() {
        }
        
        public LogonResponse(string LogonResult) {
            this.LogonResult = LogonResult;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="Logout", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class LogoutRequest {
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public string vsLogSn;
        
        public LogoutRequest() {
        }
        
        public LogoutRequest(string vsLogSn) {
            this.vsLogSn = vsLogSn;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="LogoutResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class LogoutResponse {
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public string LogoutResult;
        
        public LogoutResponse() {
        }
        
        public LogoutResponse(string LogoutResult) {
            this.LogoutResult = LogoutResult;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="Verify", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class VerifyRequest {
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public dsServer vRegInfo;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public string vsLogSn;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=2)]
        public string vsRand;
        
        public VerifyRequest() {
        }
        
        public VerifyRequest(dsServer vRegInfo, string vsLogSn, string vsRand) {
            this.vRegInfo = vRegInfo;
            this.vsLogSn = vsLogSn;
            this.vsRand = vsRand;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="VerifyResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class VerifyResponse {
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public string VerifyResult;
        
        public VerifyResponse() {
        }
        
        public VerifyResponse(string VerifyResult) {
            this.VerifyResult = VerifyResult;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="VisitServer", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class VisitServerRequest {
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public string vsLogSn;
        
        public VisitServerRequest() {
        }
        
        public VisitServerRequest(string vsLogSn) {
            this.vsLogSn = vsLogSn;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="VisitServerResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class VisitServerResponse {
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public string VisitServerResult;
        
        public VisitServerResponse() {
        }
        
        public VisitServerResponse(string VisitServerResult) {
            this.VisitServerResult = VisitServerResult;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    public class DogServerClient : System.ServiceModel.ClientBase<XSDClient.XSDServer.IDogServer>, XSDClient.XSDServer.IDogServer {
        
        public DogServerClient() {
        }
        
        public DogServerClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public DogServerClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public DogServerClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public DogServerClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        LogonResponse XSDClient.XSDServer.IDogServer.Logon(LogonRequest request) {
            return base.Channel.Logon(request);
        }
        
        public string Logon(dsServer vInfo, string vsRand) {
            LogonRequest inValue = new LogonRequest();
            inValue.vInfo = vInfo;
            inValue.vsRand = vsRand;
            LogonResponse retVal = ((XSDClient.XSDServer.IDogServer)(this)).Logon(inValue);
            return retVal.LogonResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        LogoutResponse XSDClient.XSDServer.IDogServer.Logout(LogoutRequest request) {
            return base.Channel.Logout(request);
        }
        
        public string Logout(string vsLogSn) {
            LogoutRequest inValue = new LogoutRequest();
            inValue.vsLogSn = vsLogSn;
            LogoutResponse retVal = ((XSDClient.XSDServer.IDogServer)(this)).Logout(inValue);
            return retVal.LogoutResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        VerifyResponse XSDClient.XSDServer.IDogServer.Verify(VerifyRequest request) {
            return base.Channel.Verify(request);
        }
        
        public string Verify(dsServer vRegInfo, string vsLogSn, string vsRand) {
            VerifyRequest inValue = new VerifyRequest();
            inValue.vRegInfo = vRegInfo;
            inValue.vsLogSn = vsLogSn;
            inValue.vsRand = vsRand;
            VerifyResponse retVal = ((XSDClient.XSDServer.IDogServer)(this)).Verify(inValue);
            return retVal.VerifyResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        VisitServerResponse XSDClient.XSDServer.IDogServer.VisitServer(VisitServerRequest request) {
            return base.Channel.VisitServer(request);
        }
        
        public string VisitServer(string vsLogSn) {
            VisitServerRequest inValue = new VisitServerRequest();
            inValue.vsLogSn = vsLogSn;
            VisitServerResponse retVal = ((XSDClient.XSDServer.IDogServer)(this)).VisitServer(inValue);
            return retVal.VisitServerResult;
        }
    }
}
