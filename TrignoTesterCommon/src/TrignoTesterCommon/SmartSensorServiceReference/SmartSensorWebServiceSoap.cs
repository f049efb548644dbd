namespace TrignoTesterCommon.SmartSensorServiceReference {
    using System.ServiceModel;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="SmartSensorServiceReference.SmartSensorWebServiceSoap")]
    public interface SmartSensorWebServiceSoap {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/GetNameFromMP", ReplyAction="*")]
        TrignoTesterCommon.SmartSensorServiceReference.GetNameFromMPResponse GetNameFromMP(TrignoTesterCommon.SmartSensorServiceReference.GetNameFromMPRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/InsertOnlyUniqueAndReturnID", ReplyAction="*")]
        TrignoTesterCommon.SmartSensorServiceReference.InsertOnlyUniqueAndReturnIDResponse InsertOnlyUniqueAndReturnID(TrignoTesterCommon.SmartSensorServiceReference.InsertOnlyUniqueAndReturnIDRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/InsertOnlyUniqueAndReturnID_MP0727B", ReplyAction="*")]
        TrignoTesterCommon.SmartSensorServiceReference.InsertOnlyUniqueAndReturnID_MP0727BResponse InsertOnlyUniqueAndReturnID_MP0727B(TrignoTesterCommon.SmartSensorServiceReference.InsertOnlyUniqueAndReturnID_MP0727BRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/InsertOnlyUniqueAndReturnIDSmartSensors", ReplyAction="*")]
        TrignoTesterCommon.SmartSensorServiceReference.InsertOnlyUniqueAndReturnIDSmartSensorsResponse InsertOnlyUniqueAndReturnIDSmartSensors(TrignoTesterCommon.SmartSensorServiceReference.InsertOnlyUniqueAndReturnIDSmartSensorsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/SaveMP0727TestResults", ReplyAction="*")]
        TrignoTesterCommon.SmartSensorServiceReference.SaveMP0727TestResultsResponse SaveMP0727TestResults(TrignoTesterCommon.SmartSensorServiceReference.SaveMP0727TestResultsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/SaveMP0729TestResults", ReplyAction="*")]
        TrignoTesterCommon.SmartSensorServiceReference.SaveMP0729TestResultsResponse SaveMP0729TestResults(TrignoTesterCommon.SmartSensorServiceReference.SaveMP0729TestResultsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/SaveMP0721BTestResults", ReplyAction="*")]
        TrignoTesterCommon.SmartSensorServiceReference.SaveMP0721BTestResultsResponse SaveMP0721BTestResults(TrignoTesterCommon.SmartSensorServiceReference.SaveMP0721BTestResultsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/SavePCB064TestResults", ReplyAction="*")]
        TrignoTesterCommon.SmartSensorServiceReference.SavePCB064TestResultsResponse SavePCB064TestResults(TrignoTesterCommon.SmartSensorServiceReference.SavePCB064TestResultsRequest request);
    }
}
