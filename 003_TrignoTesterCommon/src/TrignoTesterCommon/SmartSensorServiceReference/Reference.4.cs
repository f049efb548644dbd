namespace TrignoTesterCommon.SmartSensorServiceReference {
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class GetNameFromMPRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=0)]
        public int mp;
        
        public GetNameFromMPRequestBody() {
        }
        
        public GetNameFromMPRequestBody(int mp) {
            this.mp = mp;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class GetNameFromMPResponseBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string GetNameFromMPResult;
        
        public GetNameFromMPResponseBody() {
        }
        
        public GetNameFromMPResponseBody(string GetNameFromMPResult) {
            this.GetNameFromMPResult = GetNameFromMPResult;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class InsertOnlyUniqueAndReturnIDRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string s;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string t;
        
        public InsertOnlyUniqueAndReturnIDRequestBody() {
        }
        
        public InsertOnlyUniqueAndReturnIDRequestBody(string s, string t) {
            this.s = s;
            this.t = t;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class InsertOnlyUniqueAndReturnIDResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="InsertOnlyUniqueAndReturnIDResponse", Namespace="http://tempuri.org/", Order=0)]
        public TrignoTesterCommon.SmartSensorServiceReference.InsertOnlyUniqueAndReturnIDResponseBody Body;
        
        public InsertOnlyUniqueAndReturnIDResponse() {
        }
        
        public InsertOnlyUniqueAndReturnIDResponse(TrignoTesterCommon.SmartSensorServiceReference.InsertOnlyUniqueAndReturnIDResponseBody Body) {
            this.Body = Body;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class InsertOnlyUniqueAndReturnIDResponseBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=0)]
        public long InsertOnlyUniqueAndReturnIDResult;
        
        public InsertOnlyUniqueAndReturnIDResponseBody() {
        }
        
        public InsertOnlyUniqueAndReturnIDResponseBody(long InsertOnlyUniqueAndReturnIDResult) {
            this.InsertOnlyUniqueAndReturnIDResult = InsertOnlyUniqueAndReturnIDResult;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class InsertOnlyUniqueAndReturnID_MP0727BRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="InsertOnlyUniqueAndReturnID_MP0727B", Namespace="http://tempuri.org/", Order=0)]
        public TrignoTesterCommon.SmartSensorServiceReference.InsertOnlyUniqueAndReturnID_MP0727BRequestBody Body;
        
        public InsertOnlyUniqueAndReturnID_MP0727BRequest() {
        }
        
        public InsertOnlyUniqueAndReturnID_MP0727BRequest(TrignoTesterCommon.SmartSensorServiceReference.InsertOnlyUniqueAndReturnID_MP0727BRequestBody Body) {
            this.Body = Body;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class InsertOnlyUniqueAndReturnID_MP0727BRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string s;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string t;
        
        public InsertOnlyUniqueAndReturnID_MP0727BRequestBody() {
        }
        
        public InsertOnlyUniqueAndReturnID_MP0727BRequestBody(string s, string t) {
            this.s = s;
            this.t = t;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class InsertOnlyUniqueAndReturnID_MP0727BResponseBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=0)]
        public long InsertOnlyUniqueAndReturnID_MP0727BResult;
        
        public InsertOnlyUniqueAndReturnID_MP0727BResponseBody() {
        }
        
        public InsertOnlyUniqueAndReturnID_MP0727BResponseBody(long InsertOnlyUniqueAndReturnID_MP0727BResult) {
            this.InsertOnlyUniqueAndReturnID_MP0727BResult = InsertOnlyUniqueAndReturnID_MP0727BResult;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class InsertOnlyUniqueAndReturnIDSmartSensorsResponseBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=0)]
        public long InsertOnlyUniqueAndReturnIDSmartSensorsResult;
        
        public InsertOnlyUniqueAndReturnIDSmartSensorsResponseBody() {
        }
        
        public InsertOnlyUniqueAndReturnIDSmartSensorsResponseBody(long InsertOnlyUniqueAndReturnIDSmartSensorsResult) {
            this.InsertOnlyUniqueAndReturnIDSmartSensorsResult = InsertOnlyUniqueAndReturnIDSmartSensorsResult;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class SaveMP0727TestResultsResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="SaveMP0727TestResultsResponse", Namespace="http://tempuri.org/", Order=0)]
        public TrignoTesterCommon.SmartSensorServiceReference.SaveMP0727TestResultsResponseBody Body;
        
        public SaveMP0727TestResultsResponse() {
        }
        
        public SaveMP0727TestResultsResponse(TrignoTesterCommon.SmartSensorServiceReference.SaveMP0727TestResultsResponseBody Body) {
            this.Body = Body;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class SaveMP0727TestResultsResponseBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=0)]
        public long SaveMP0727TestResultsResult;
        
        public SaveMP0727TestResultsResponseBody() {
        }
        
        public SaveMP0727TestResultsResponseBody(long SaveMP0727TestResultsResult) {
            this.SaveMP0727TestResultsResult = SaveMP0727TestResultsResult;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class SaveMP0729TestResultsRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string Barcode;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string FixtureId;
        
        public SaveMP0729TestResultsRequestBody() {
        }
        
        public SaveMP0729TestResultsRequestBody(string Barcode, string FixtureId) {
            this.Barcode = Barcode;
            this.FixtureId = FixtureId;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class SaveMP0729TestResultsResponseBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=0)]
        public long SaveMP0729TestResultsResult;
        
        public SaveMP0729TestResultsResponseBody() {
        }
        
        public SaveMP0729TestResultsResponseBody(long SaveMP0729TestResultsResult) {
            this.SaveMP0729TestResultsResult = SaveMP0729TestResultsResult;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class SaveMP0721BTestResultsRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="SaveMP0721BTestResults", Namespace="http://tempuri.org/", Order=0)]
        public TrignoTesterCommon.SmartSensorServiceReference.SaveMP0721BTestResultsRequestBody Body;
        
        public SaveMP0721BTestResultsRequest() {
        }
        
        public SaveMP0721BTestResultsRequest(TrignoTesterCommon.SmartSensorServiceReference.SaveMP0721BTestResultsRequestBody Body) {
            this.Body = Body;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class SaveMP0721BTestResultsResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="SaveMP0721BTestResultsResponse", Namespace="http://tempuri.org/", Order=0)]
        public TrignoTesterCommon.SmartSensorServiceReference.SaveMP0721BTestResultsResponseBody Body;
        
        public SaveMP0721BTestResultsResponse() {
        }
        
        public SaveMP0721BTestResultsResponse(TrignoTesterCommon.SmartSensorServiceReference.SaveMP0721BTestResultsResponseBody Body) {
            this.Body = Body;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class SavePCB064TestResultsRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="SavePCB064TestResults", Namespace="http://tempuri.org/", Order=0)]
        public TrignoTesterCommon.SmartSensorServiceReference.SavePCB064TestResultsRequestBody Body;
        
        public SavePCB064TestResultsRequest() {
        }
        
        public SavePCB064TestResultsRequest(TrignoTesterCommon.SmartSensorServiceReference.SavePCB064TestResultsRequestBody Body) {
            this.Body = Body;
        }
    }
}
