namespace GalmeRa.ServiceReference1 {
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://data.example/", ConfigurationName="ServiceReference1.WebServiceSoap")]
    public interface WebServiceSoap {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://data.example/AddUpdateRecord", ReplyAction="*")]
        GalmeRa.ServiceReference1.AddUpdateRecordResponse AddUpdateRecord(GalmeRa.ServiceReference1.AddUpdateRecordRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://data.example/GetCurrentEMGworksVersion", ReplyAction="*")]
        GalmeRa.ServiceReference1.GetCurrentEMGworksVersionResponse GetCurrentEMGworksVersion(GalmeRa.ServiceReference1.GetCurrentEMGworksVersionRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://data.example/GetCurrentUpdateToolVersion", ReplyAction="*")]
        GalmeRa.ServiceReference1.GetCurrentUpdateToolVersionResponse GetCurrentUpdateToolVersion(GalmeRa.ServiceReference1.GetCurrentUpdateToolVersionRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://data.example/GetCurrentTpmVersion", ReplyAction="*")]
        GalmeRa.ServiceReference1.GetCurrentTpmVersionResponse GetCurrentTpmVersion(GalmeRa.ServiceReference1.GetCurrentTpmVersionRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://data.example/GetCurrentBaseVersion", ReplyAction="*")]
        GalmeRa.ServiceReference1.GetCurrentBaseVersionResponse GetCurrentBaseVersion(GalmeRa.ServiceReference1.GetCurrentBaseVersionRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://data.example/ReportEW4Usage", ReplyAction="*")]
        GalmeRa.ServiceReference1.ReportEW4UsageResponse ReportEW4Usage(GalmeRa.ServiceReference1.ReportEW4UsageRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://data.example/ReportSensorUsage", ReplyAction="*")]
        GalmeRa.ServiceReference1.ReportSensorUsageResponse ReportSensorUsage(GalmeRa.ServiceReference1.ReportSensorUsageRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://data.example/GetCalibrationCode", ReplyAction="*")]
        GalmeRa.ServiceReference1.GetCalibrationCodeResponse GetCalibrationCode(GalmeRa.ServiceReference1.GetCalibrationCodeRequest request);
    }
}
