namespace TrignoTesterCommon.SmartSensorServiceReference {
    using System.Xml.Serialization;
    using System;
    using System.Diagnostics;
    using System.ServiceModel;
    using System.ComponentModel;
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class SmartSensorWebServiceSoapClient : System.ServiceModel.ClientBase<TrignoTesterCommon.SmartSensorServiceReference.SmartSensorWebServiceSoap>, TrignoTesterCommon.SmartSensorServiceReference.SmartSensorWebServiceSoap {
        
        public SmartSensorWebServiceSoapClient() {
        }
        
        public SmartSensorWebServiceSoapClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public SmartSensorWebServiceSoapClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public SmartSensorWebServiceSoapClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public SmartSensorWebServiceSoapClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        TrignoTesterCommon.SmartSensorServiceReference.GetNameFromMPResponse TrignoTesterCommon.SmartSensorServiceReference.SmartSensorWebServiceSoap.GetNameFromMP(TrignoTesterCommon.SmartSensorServiceReference.GetNameFromMPRequest request) {
            return base.Channel.GetNameFromMP(request);
        }
        
        public string GetNameFromMP(int mp) {
            TrignoTesterCommon.SmartSensorServiceReference.GetNameFromMPRequest inValue = new TrignoTesterCommon.SmartSensorServiceReference.GetNameFromMPRequest();
            inValue.Body = new TrignoTesterCommon.SmartSensorServiceReference.GetNameFromMPRequestBody();
            inValue.Body.mp = mp;
            TrignoTesterCommon.SmartSensorServiceReference.GetNameFromMPResponse retVal = ((TrignoTesterCommon.SmartSensorServiceReference.SmartSensorWebServiceSoap)(this)).GetNameFromMP(inValue);
            return retVal.Body.GetNameFromMPResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        TrignoTesterCommon.SmartSensorServiceReference.InsertOnlyUniqueAndReturnIDResponse TrignoTesterCommon.SmartSensorServiceReference.SmartSensorWebServiceSoap.InsertOnlyUniqueAndReturnID(TrignoTesterCommon.SmartSensorServiceReference.InsertOnlyUniqueAndReturnIDRequest request) {
            return base.Channel.InsertOnlyUniqueAndReturnID(request);
        }
        
        public long InsertOnlyUniqueAndReturnID(string s, string t) {
            TrignoTesterCommon.SmartSensorServiceReference.InsertOnlyUniqueAndReturnIDRequest inValue = new TrignoTesterCommon.SmartSensorServiceReference.InsertOnlyUniqueAndReturnIDRequest();
            inValue.Body = new TrignoTesterCommon.SmartSensorServiceReference.InsertOnlyUniqueAndReturnIDRequestBody();
            inValue.Body.s = s;
            inValue.Body.t = t;
            TrignoTesterCommon.SmartSensorServiceReference.InsertOnlyUniqueAndReturnIDResponse retVal = ((TrignoTesterCommon.SmartSensorServiceReference.SmartSensorWebServiceSoap)(this)).InsertOnlyUniqueAndReturnID(inValue);
            return retVal.Body.InsertOnlyUniqueAndReturnIDResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        TrignoTesterCommon.SmartSensorServiceReference.InsertOnlyUniqueAndReturnID_MP0727BResponse TrignoTesterCommon.SmartSensorServiceReference.SmartSensorWebServiceSoap.InsertOnlyUniqueAndReturnID_MP0727B(TrignoTesterCommon.SmartSensorServiceReference.InsertOnlyUniqueAndReturnID_MP0727BRequest request) {
            return base.Channel.InsertOnlyUniqueAndReturnID_MP0727B(request);
        }
        
        public long InsertOnlyUniqueAndReturnID_MP0727B(string s, string t) {
            TrignoTesterCommon.SmartSensorServiceReference.InsertOnlyUniqueAndReturnID_MP0727BRequest inValue = new TrignoTesterCommon.SmartSensorServiceReference.InsertOnlyUniqueAndReturnID_MP0727BRequest();
            inValue.Body = new TrignoTesterCommon.SmartSensorServiceReference.InsertOnlyUniqueAndReturnID_MP0727BRequestBody();
            inValue.Body.s = s;
            inValue.Body.t = t;
            TrignoTesterCommon.SmartSensorServiceReference.InsertOnlyUniqueAndReturnID_MP0727BResponse retVal = ((TrignoTesterCommon.SmartSensorServiceReference.SmartSensorWebServiceSoap)(this)).InsertOnlyUniqueAndReturnID_MP0727B(inValue);
            return retVal.Body.InsertOnlyUniqueAndReturnID_MP0727BResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        TrignoTesterCommon.SmartSensorServiceReference.InsertOnlyUniqueAndReturnIDSmartSensorsResponse TrignoTesterCommon.SmartSensorServiceReference.SmartSensorWebServiceSoap.InsertOnlyUniqueAndReturnIDSmartSensors(TrignoTesterCommon.SmartSensorServiceReference.InsertOnlyUniqueAndReturnIDSmartSensorsRequest request) {
            return base.Channel.InsertOnlyUniqueAndReturnIDSmartSensors(request);
        }
        
        public long InsertOnlyUniqueAndReturnIDSmartSensors(string s, string t) {
            TrignoTesterCommon.SmartSensorServiceReference.InsertOnlyUniqueAndReturnIDSmartSensorsRequest inValue = new TrignoTesterCommon.SmartSensorServiceReference.InsertOnlyUniqueAndReturnIDSmartSensorsRequest();
            inValue.Body = new TrignoTesterCommon.SmartSensorServiceReference.InsertOnlyUniqueAndReturnIDSmartSensorsRequestBody();
            inValue.Body.s = s;
            inValue.Body.t = t;
            TrignoTesterCommon.SmartSensorServiceReference.InsertOnlyUniqueAndReturnIDSmartSensorsResponse retVal = ((TrignoTesterCommon.SmartSensorServiceReference.SmartSensorWebServiceSoap)(this)).InsertOnlyUniqueAndReturnIDSmartSensors(inValue);
            return retVal.Body.InsertOnlyUniqueAndReturnIDSmartSensorsResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        TrignoTesterCommon.SmartSensorServiceReference.SaveMP0727TestResultsResponse TrignoTesterCommon.SmartSensorServiceReference.SmartSensorWebServiceSoap.SaveMP0727TestResults(TrignoTesterCommon.SmartSensorServiceReference.SaveMP0727TestResultsRequest request) {
            return base.Channel.SaveMP0727TestResults(request);
        }
        
        public long SaveMP0727TestResults(long Ini_ID, string Barcode, string FixtureId, float Vnoise, float VnoiseACrms, float Vref, float VrefACrms, float Voffset, float Ibias, float Vsupply, float VsupACrms, float Ileak, float VregOff, float VregOffACrms, float Vregmean, float VregACrms, float Iq, float Vsoftrip, float Vsoftrecover, float Vhardrecover, string FilterInputFs, string FilterGain, byte[] Baseline, float BaselineFs, string cmrrInput, string cmrrDB, float powerOffCurrent, byte[] current, float currentFs, bool fuseSoftResetPass, bool fuseHardResetPass, bool fuseIntegrity, byte[] accRangePass, float fuseHardResetTime, float accx15gMean, float accy15gMean, float accz15gMean, float accx15gACrms, float accy15gACrms, float accz15gACrms, float accx15gTest, float accy15gTest, float accz15gTest, float accx6gMean, float accy6gMean, float accz6gMean, float accx6gACrms, float accy6gACrms, float accz6gACrms, float accx6gTest, float accy6gTest, float accz6gTest, float accx4gMean, float accy4gMean, float accz4gMean, float accx4gACrms, float accy4gACrms, float accz4gACrms, float accx4gTest, float accy4gTest, float accz4gTest, float accx9gMean, float accy9gMean, float accz9gMean, float accx9gAcrms, float accy9gAcrms, float accz9gAcrms, float accx9gTest, float accy9gTest, float accz9gTest, string acc15gData, string acc6gData, string acc4gData, string acc9gData) {
            TrignoTesterCommon.SmartSensorServiceReference.SaveMP0727TestResultsRequest inValue = new TrignoTesterCommon.SmartSensorServiceReference.SaveMP0727TestResultsRequest();
            inValue.Body = new TrignoTesterCommon.SmartSensorServiceReference.SaveMP0727TestResultsRequestBody();
            inValue.Body.Ini_ID = Ini_ID;
            inValue.Body.Barcode = Barcode;
            inValue.Body.FixtureId = FixtureId;
            inValue.Body.Vnoise = Vnoise;
            inValue.Body.VnoiseACrms = VnoiseACrms;
            inValue.Body.Vref = Vref;
            inValue.Body.VrefACrms = VrefACrms;
            inValue.Body.Voffset = Voffset;
            inValue.Body.Ibias = Ibias;
            inValue.Body.Vsupply = Vsupply;
            inValue.Body.VsupACrms = VsupACrms;
            inValue.Body.Ileak = Ileak;
            inValue.Body.VregOff = VregOff;
            inValue.Body.VregOffACrms = VregOffACrms;
            inValue.Body.Vregmean = Vregmean;
            inValue.Body.VregACrms = VregACrms;
            inValue.Body.Iq = Iq;
            inValue.Body.Vsoftrip = Vsoftrip;
            inValue.Body.Vsoftrecover = Vsoftrecover;
            inValue.Body.Vhardrecover = Vhardrecover;
            inValue.Body.FilterInputFs = FilterInputFs;
            inValue.Body.FilterGain = FilterGain;
            inValue.Body.Baseline = Baseline;
            inValue.Body.BaselineFs = BaselineFs;
            inValue.Body.cmrrInput = cmrrInput;
            inValue.Body.cmrrDB = cmrrDB;
            inValue.Body.powerOffCurrent = powerOffCurrent;
            inValue.Body.current = current;
            inValue.Body.currentFs = currentFs;
            inValue.Body.fuseSoftResetPass = fuseSoftResetPass;
            inValue.Body.fuseHardResetPass = fuseHardResetPass;
            inValue.Body.fuseIntegrity = fuseIntegrity;
            inValue.Body.accRangePass = accRangePass;
            inValue.Body.fuseHardResetTime = fuseHardResetTime;
            inValue.Body.accx15gMean = accx15gMean;
            inValue.Body.accy15gMean = accy15gMean;
            inValue.Body.accz15gMean = accz15gMean;
            inValue.Body.accx15gACrms = accx15gACrms;
            inValue.Body.accy15gACrms = accy15gACrms;
            inValue.Body.accz15gACrms = accz15gACrms;
            inValue.Body.accx15gTest = accx15gTest;
            inValue.Body.accy15gTest = accy15gTest;
            inValue.Body.accz15gTest = accz15gTest;
            inValue.Body.accx6gMean = accx6gMean;
            inValue.Body.accy6gMean = accy6gMean;
            inValue.Body.accz6gMean = accz6gMean;
            inValue.Body.accx6gACrms = accx6gACrms;
            inValue.Body.accy6gACrms = accy6gACrms;
            inValue.Body.accz6gACrms = accz6gACrms;
            inValue.Body.accx6gTest = accx6gTest;
            inValue.Body.accy6gTest = accy6gTest;
            inValue.Body.accz6gTest = accz6gTest;
            inValue.Body.accx4gMean = accx4gMean;
            inValue.Body.accy4gMean = accy4gMean;
            inValue.Body.accz4gMean = accz4gMean;
            inValue.Body.accx4gACrms = accx4gACrms;
            inValue.Body.accy4gACrms = accy4gACrms;
            inValue.Body.accz4gACrms = accz4gACrms;
            inValue.Body.accx4gTest = accx4gTest;
            inValue.Body.accy4gTest = accy4gTest;
            inValue.Body.accz4gTest = accz4gTest;
            inValue.Body.accx9gMean = accx9gMean;
            inValue.Body.accy9gMean = accy9gMean;
            inValue.Body.accz9gMean = accz9gMean;
            inValue.Body.accx9gAcrms = accx9gAcrms;
            inValue.Body.accy9gAcrms = accy9gAcrms;
            inValue.Body.accz9gAcrms = accz9gAcrms;
            inValue.Body.accx9gTest = accx9gTest;
            inValue.Body.accy9gTest = accy9gTest;
            inValue.Body.accz9gTest = accz9gTest;
            inValue.Body.acc15gData = acc15gData;
            inValue.Body.acc6gData = acc6gData;
            inValue.Body.acc4gData = acc4gData;
            inValue.Body.acc9gData = acc9gData;
            TrignoTesterCommon.SmartSensorServiceReference.SaveMP0727TestResultsResponse retVal = ((TrignoTesterCommon.SmartSensorServiceReference.SmartSensorWebServiceSoap)(this)).SaveMP0727TestResults(inValue);
            return retVal.Body.SaveMP0727TestResultsResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        TrignoTesterCommon.SmartSensorServiceReference.SaveMP0729TestResultsResponse TrignoTesterCommon.SmartSensorServiceReference.SmartSensorWebServiceSoap.SaveMP0729TestResults(TrignoTesterCommon.SmartSensorServiceReference.SaveMP0729TestResultsRequest request) {
            return base.Channel.SaveMP0729TestResults(request);
        }
        
        public long SaveMP0729TestResults(string Barcode, string FixtureId) {
            TrignoTesterCommon.SmartSensorServiceReference.SaveMP0729TestResultsRequest inValue = new TrignoTesterCommon.SmartSensorServiceReference.SaveMP0729TestResultsRequest();
            inValue.Body = new TrignoTesterCommon.SmartSensorServiceReference.SaveMP0729TestResultsRequestBody();
            inValue.Body.Barcode = Barcode;
            inValue.Body.FixtureId = FixtureId;
            TrignoTesterCommon.SmartSensorServiceReference.SaveMP0729TestResultsResponse retVal = ((TrignoTesterCommon.SmartSensorServiceReference.SmartSensorWebServiceSoap)(this)).SaveMP0729TestResults(inValue);
            return retVal.Body.SaveMP0729TestResultsResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        TrignoTesterCommon.SmartSensorServiceReference.SaveMP0721BTestResultsResponse TrignoTesterCommon.SmartSensorServiceReference.SmartSensorWebServiceSoap.SaveMP0721BTestResults(TrignoTesterCommon.SmartSensorServiceReference.SaveMP0721BTestResultsRequest request) {
            return base.Channel.SaveMP0721BTestResults(request);
        }
        
        public long SaveMP0721BTestResults(long Ini_ID, string Barcode, string FixtureId, float Vsupply, float Vbuff1, float Vbuff2, float VbuffDiff, float VtbuffDiff, float Vbuff1Mean, float Vbuff2Mean, float Vbuff1ACrms, float Vbuff2ACrms, float VdiffNoise, float IbuffBias1, float IbuffBias2, float IqBuff, string Vbuff1Array, string Vbuff2Array) {
            TrignoTesterCommon.SmartSensorServiceReference.SaveMP0721BTestResultsRequest inValue = new TrignoTesterCommon.SmartSensorServiceReference.SaveMP0721BTestResultsRequest();
            inValue.Body = new TrignoTesterCommon.SmartSensorServiceReference.SaveMP0721BTestResultsRequestBody();
            inValue.Body.Ini_ID = Ini_ID;
            inValue.Body.Barcode = Barcode;
            inValue.Body.FixtureId = FixtureId;
            inValue.Body.Vsupply = Vsupply;
            inValue.Body.Vbuff1 = Vbuff1;
            inValue.Body.Vbuff2 = Vbuff2;
            inValue.Body.VbuffDiff = VbuffDiff;
            inValue.Body.VtbuffDiff = VtbuffDiff;
            inValue.Body.Vbuff1Mean = Vbuff1Mean;
            inValue.Body.Vbuff2Mean = Vbuff2Mean;
            inValue.Body.Vbuff1ACrms = Vbuff1ACrms;
            inValue.Body.Vbuff2ACrms = Vbuff2ACrms;
            inValue.Body.VdiffNoise = VdiffNoise;
            inValue.Body.IbuffBias1 = IbuffBias1;
            inValue.Body.IbuffBias2 = IbuffBias2;
            inValue.Body.IqBuff = IqBuff;
            inValue.Body.Vbuff1Array = Vbuff1Array;
            inValue.Body.Vbuff2Array = Vbuff2Array;
            TrignoTesterCommon.SmartSensorServiceReference.SaveMP0721BTestResultsResponse retVal = ((TrignoTesterCommon.SmartSensorServiceReference.SmartSensorWebServiceSoap)(this)).SaveMP0721BTestResults(inValue);
            return retVal.Body.SaveMP0721BTestResultsResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        TrignoTesterCommon.SmartSensorServiceReference.SavePCB064TestResultsResponse TrignoTesterCommon.SmartSensorServiceReference.SmartSensorWebServiceSoap.SavePCB064TestResults(TrignoTesterCommon.SmartSensorServiceReference.SavePCB064TestResultsRequest request) {
            return base.Channel.SavePCB064TestResults(request);
        }
        
        public long SavePCB064TestResults(long Ini_ID, string serial, string fixtureID, System.Nullable<double> leakCurrent, System.Nullable<bool> batteryCheck, double vReg, double vSupply, double vSupplyAcrms, double vRegOff, float onCurrent, double ampl_RX_2402, double ampl_RX_2440, double ampl_RX_2474, double ampl_TX_2402, double ampl_TX_2440, double ampl_TX_2474, double v_mean_ADC0, double v_mean_ADC1, double v_mean_ADC2, double v_mean_ADC16, double v_pkpk_ADC0, double v_pkpk_ADC1, double v_pkpk_ADC2, double v_pkpk_ADC16, bool isolation_verify_ADC0, bool isolation_verify_ADC1, bool isolation_verify_ADC2, bool isolation_verify_ADC16, bool isolation_verify_DIO, bool verify_a_pwr, bool verify_softFuse, float v_softFuseCheck, float v_softFuseRecover, float v_softFuseTrip, bool verify_softFuseReset, bool verify_hardFuse, float hard_fuse_reset_time, float v_hardFuseRecover, bool verify_hardFuseReset, bool verify_hardFuseIntegrity, bool verify_fuseIntegrity, string batchInfo, string comments) {
            TrignoTesterCommon.SmartSensorServiceReference.SavePCB064TestResultsRequest inValue = new TrignoTesterCommon.SmartSensorServiceReference.SavePCB064TestResultsRequest();
            inValue.Body = new TrignoTesterCommon.SmartSensorServiceReference.SavePCB064TestResultsRequestBody();
            inValue.Body.Ini_ID = Ini_ID;
            inValue.Body.serial = serial;
            inValue.Body.fixtureID = fixtureID;
            inValue.Body.leakCurrent = leakCurrent;
            inValue.Body.batteryCheck = batteryCheck;
            inValue.Body.vReg = vReg;
            inValue.Body.vSupply = vSupply;
            inValue.Body.vSupplyAcrms = vSupplyAcrms;
            inValue.Body.vRegOff = vRegOff;
            inValue.Body.onCurrent = onCurrent;
            inValue.Body.ampl_RX_2402 = ampl_RX_2402;
            inValue.Body.ampl_RX_2440 = ampl_RX_2440;
            inValue.Body.ampl_RX_2474 = ampl_RX_2474;
            inValue.Body.ampl_TX_2402 = ampl_TX_2402;
            inValue.Body.ampl_TX_2440 = ampl_TX_2440;
            inValue.Body.ampl_TX_2474 = ampl_TX_2474;
            inValue.Body.v_mean_ADC0 = v_mean_ADC0;
            inValue.Body.v_mean_ADC1 = v_mean_ADC1;
            inValue.Body.v_mean_ADC2 = v_mean_ADC2;
            inValue.Body.v_mean_ADC16 = v_mean_ADC16;
            inValue.Body.v_pkpk_ADC0 = v_pkpk_ADC0;
            inValue.Body.v_pkpk_ADC1 = v_pkpk_ADC1;
            inValue.Body.v_pkpk_ADC2 = v_pkpk_ADC2;
            inValue.Body.v_pkpk_ADC16 = v_pkpk_ADC16;
            inValue.Body.isolation_verify_ADC0 = isolation_verify_ADC0;
            inValue.Body.isolation_verify_ADC1 = isolation_verify_ADC1;
            inValue.Body.isolation_verify_ADC2 = isolation_verify_ADC2;
            inValue.Body.isolation_verify_ADC16 = isolation_verify_ADC16;
            inValue.Body.isolation_verify_DIO = isolation_verify_DIO;
            inValue.Body.verify_a_pwr = verify_a_pwr;
            inValue.Body.verify_softFuse = verify_softFuse;
            inValue.Body.v_softFuseCheck = v_softFuseCheck;
            inValue.Body.v_softFuseRecover = v_softFuseRecover;
            inValue.Body.v_softFuseTrip = v_softFuseTrip;
            inValue.Body.verify_softFuseReset = verify_softFuseReset;
            inValue.Body.verify_hardFuse = verify_hardFuse;
            inValue.Body.hard_fuse_reset_time = hard_fuse_reset_time;
            inValue.Body.v_hardFuseRecover = v_hardFuseRecover;
            inValue.Body.verify_hardFuseReset = verify_hardFuseReset;
            inValue.Body.verify_hardFuseIntegrity = verify_hardFuseIntegrity;
            inValue.Body.verify_fuseIntegrity = verify_fuseIntegrity;
            inValue.Body.batchInfo = batchInfo;
            inValue.Body.comments = comments;
            TrignoTesterCommon.SmartSensorServiceReference.SavePCB064TestResultsResponse retVal = ((TrignoTesterCommon.SmartSensorServiceReference.SmartSensorWebServiceSoap)(this)).SavePCB064TestResults(inValue);
            return retVal.Body.SavePCB064TestResultsResult;
        }
    }
}
