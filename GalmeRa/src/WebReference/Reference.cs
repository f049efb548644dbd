namespace GalmeRa.WebReference {
    using System.Xml.Serialization;
    using System;
    using System.Web.Services.Protocols;
    using System.Web.Services;
    using System.ComponentModel;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.3190.0")]
    public delegate void AddUpdateRecordCompletedEventHandler(object sender, AddUpdateRecordCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.3190.0")]
    public delegate void GetCalibrationCodeCompletedEventHandler(object sender, GetCalibrationCodeCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.3190.0")]
    public delegate void ReportEW4UsageCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.3190.0")]
    public delegate void ReportSensorUsageCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://data.example/")]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3190.0")]
    public enum SystemType {
        
        Trigno,
        
        EMGworks,
        
        Sensor,
    }
}
