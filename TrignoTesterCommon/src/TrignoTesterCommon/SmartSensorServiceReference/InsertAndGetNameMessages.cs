namespace TrignoTesterCommon.SmartSensorServiceReference {
    /// <remarks/>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    [global::System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public class InsertOnlyUniqueAndReturnIDSmartSensorsRequest {
        
        /// <summary>
        /// This file is generated, and regenerating the service reference replaces hand edits. With
        /// IsWrapped=false this Body is itself the SOAP body element, named by Name. That name must
        /// match the service's operation element, while the C# member name can change freely.
        /// </summary>
        [global::System.ServiceModel.MessageBodyMemberAttribute(Name="InsertOnlyUniqueAndReturnIDSmartSensors", Namespace="http://tempuri.org/", Order=0)]
        public TrignoTesterCommon.SmartSensorServiceReference.InsertOnlyUniqueAndReturnIDSmartSensorsRequestBody Body;
        
        /// <summary>
        /// The serializer needs this parameterless constructor. It builds the message first and
        /// sets Body afterwards.
        /// </summary>
        public InsertOnlyUniqueAndReturnIDSmartSensorsRequest() {
        }
        
        /// <summary>
        /// Body is stored by reference, so later changes to that object show up in this message.
        /// </summary>
        public InsertOnlyUniqueAndReturnIDSmartSensorsRequest(TrignoTesterCommon.SmartSensorServiceReference.InsertOnlyUniqueAndReturnIDSmartSensorsRequestBody Body) {
            this.Body = Body;
        }
    }
    
    /// <remarks/>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    [global::System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public class InsertOnlyUniqueAndReturnIDSmartSensorsRequestBody {
        
        /// <summary>
        /// EmitDefaultValue=false leaves a null string out of the message instead of sending it as
        /// nil. Order fixes s before t in the XML.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string s;
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string t;
        
        /// <summary>
        /// The data contract serializer creates the body through this constructor and then fills s
        /// and t.
        /// </summary>
        public InsertOnlyUniqueAndReturnIDSmartSensorsRequestBody() {
        }
        
        public InsertOnlyUniqueAndReturnIDSmartSensorsRequestBody(string s, string t) {
            this.s = s;
            this.t = t;
        }
    }
    
    /// <remarks/>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    [global::System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public class InsertOnlyUniqueAndReturnIDSmartSensorsResponse {
        
        /// <summary>
        /// The reply element name is the operation name followed by "Response". Changing it stops
        /// replies from being read into Body.
        /// </summary>
        [global::System.ServiceModel.MessageBodyMemberAttribute(Name="InsertOnlyUniqueAndReturnIDSmartSensorsResponse", Namespace="http://tempuri.org/", Order=0)]
        public TrignoTesterCommon.SmartSensorServiceReference.InsertOnlyUniqueAndReturnIDSmartSensorsResponseBody Body;
        
        public InsertOnlyUniqueAndReturnIDSmartSensorsResponse() {
        }
        
        public InsertOnlyUniqueAndReturnIDSmartSensorsResponse(TrignoTesterCommon.SmartSensorServiceReference.InsertOnlyUniqueAndReturnIDSmartSensorsResponseBody Body) {
            this.Body = Body;
        }
    }
    
    /// <remarks/>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    [global::System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public class GetNameFromMPRequest {
        
        /// <summary>
        /// Same single-body layout as above, under the element GetNameFromMP.
        /// </summary>
        [global::System.ServiceModel.MessageBodyMemberAttribute(Name="GetNameFromMP", Namespace="http://tempuri.org/", Order=0)]
        public TrignoTesterCommon.SmartSensorServiceReference.GetNameFromMPRequestBody Body;
        
        public GetNameFromMPRequest() {
        }
        
        public GetNameFromMPRequest(TrignoTesterCommon.SmartSensorServiceReference.GetNameFromMPRequestBody Body) {
            this.Body = Body;
        }
    }
    
    /// <remarks/>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    [global::System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public class GetNameFromMPResponse {
        
        [global::System.ServiceModel.MessageBodyMemberAttribute(Name="GetNameFromMPResponse", Namespace="http://tempuri.org/", Order=0)]
        public TrignoTesterCommon.SmartSensorServiceReference.GetNameFromMPResponseBody Body;
        
        public GetNameFromMPResponse() {
        }
        
        public GetNameFromMPResponse(TrignoTesterCommon.SmartSensorServiceReference.GetNameFromMPResponseBody Body) {
            this.Body = Body;
        }
    }
    
    /// <remarks/>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    [global::System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public class InsertOnlyUniqueAndReturnIDRequest {
        
        /// <summary>
        /// Same single-body layout as above, under the element InsertOnlyUniqueAndReturnID.
        /// </summary>
        [global::System.ServiceModel.MessageBodyMemberAttribute(Name="InsertOnlyUniqueAndReturnID", Namespace="http://tempuri.org/", Order=0)]
        public TrignoTesterCommon.SmartSensorServiceReference.InsertOnlyUniqueAndReturnIDRequestBody Body;
        
        public InsertOnlyUniqueAndReturnIDRequest() {
        }
        
        public InsertOnlyUniqueAndReturnIDRequest(TrignoTesterCommon.SmartSensorServiceReference.InsertOnlyUniqueAndReturnIDRequestBody Body) {
            this.Body = Body;
        }
    }
    
    /// <remarks/>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    [global::System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public class InsertOnlyUniqueAndReturnID_MP0727BResponse {
        
        /// <summary>
        /// The reply element name must stay exactly as the service sends it, including the
        /// underscore, or Body stays null after a call.
        /// </summary>
        [global::System.ServiceModel.MessageBodyMemberAttribute(Name="InsertOnlyUniqueAndReturnID_MP0727BResponse", Namespace="http://tempuri.org/", Order=0)]
        public TrignoTesterCommon.SmartSensorServiceReference.InsertOnlyUniqueAndReturnID_MP0727BResponseBody Body;
        
        public InsertOnlyUniqueAndReturnID_MP0727BResponse() {
        }
        
        public InsertOnlyUniqueAndReturnID_MP0727BResponse(TrignoTesterCommon.SmartSensorServiceReference.InsertOnlyUniqueAndReturnID_MP0727BResponseBody Body) {
            this.Body = Body;
        }
    }
    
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
}
