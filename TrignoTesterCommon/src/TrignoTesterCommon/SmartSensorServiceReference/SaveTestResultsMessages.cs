#pragma warning disable 1591

namespace TrignoTesterCommon.SmartSensorServiceReference {
    
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class SaveMP0727TestResultsRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="SaveMP0727TestResults", Namespace="http://tempuri.org/", Order=0)]
        public TrignoTesterCommon.SmartSensorServiceReference.SaveMP0727TestResultsRequestBody Body;
        
        public SaveMP0727TestResultsRequest() {
        }
        
        public SaveMP0727TestResultsRequest(TrignoTesterCommon.SmartSensorServiceReference.SaveMP0727TestResultsRequestBody Body) {
            this.Body = Body;
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class SaveMP0729TestResultsRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="SaveMP0729TestResults", Namespace="http://tempuri.org/", Order=0)]
        public TrignoTesterCommon.SmartSensorServiceReference.SaveMP0729TestResultsRequestBody Body;
        
        public SaveMP0729TestResultsRequest() {
        }
        
        public SaveMP0729TestResultsRequest(TrignoTesterCommon.SmartSensorServiceReference.SaveMP0729TestResultsRequestBody Body) {
            this.Body = Body;
        }
    }
    
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class SaveMP0729TestResultsResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="SaveMP0729TestResultsResponse", Namespace="http://tempuri.org/", Order=0)]
        public TrignoTesterCommon.SmartSensorServiceReference.SaveMP0729TestResultsResponseBody Body;
        
        public SaveMP0729TestResultsResponse() {
        }
        
        public SaveMP0729TestResultsResponse(TrignoTesterCommon.SmartSensorServiceReference.SaveMP0729TestResultsResponseBody Body) {
            this.Body = Body;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class SaveMP0727TestResultsRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=0)]
        public long Ini_ID;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string Barcode;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string FixtureId;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=3)]
        public float Vnoise;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=4)]
        public float VnoiseACrms;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=5)]
        public float Vref;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=6)]
        public float VrefACrms;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=7)]
        public float Voffset;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=8)]
        public float Ibias;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=9)]
        public float Vsupply;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=10)]
        public float VsupACrms;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=11)]
        public float Ileak;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=12)]
        public float VregOff;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=13)]
        public float VregOffACrms;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=14)]
        public float Vregmean;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=15)]
        public float VregACrms;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=16)]
        public float Iq;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=17)]
        public float Vsoftrip;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=18)]
        public float Vsoftrecover;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=19)]
        public float Vhardrecover;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=20)]
        public string FilterInputFs;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=21)]
        public string FilterGain;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=22)]
        public byte[] Baseline;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=23)]
        public float BaselineFs;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=24)]
        public string cmrrInput;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=25)]
        public string cmrrDB;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=26)]
        public float powerOffCurrent;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=27)]
        public byte[] current;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=28)]
        public float currentFs;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=29)]
        public bool fuseSoftResetPass;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=30)]
        public bool fuseHardResetPass;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=31)]
        public bool fuseIntegrity;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=32)]
        public byte[] accRangePass;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=33)]
        public float fuseHardResetTime;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=34)]
        public float accx15gMean;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=35)]
        public float accy15gMean;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=36)]
        public float accz15gMean;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=37)]
        public float accx15gACrms;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=38)]
        public float accy15gACrms;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=39)]
        public float accz15gACrms;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=40)]
        public float accx15gTest;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=41)]
        public float accy15gTest;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=42)]
        public float accz15gTest;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=43)]
        public float accx6gMean;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=44)]
        public float accy6gMean;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=45)]
        public float accz6gMean;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=46)]
        public float accx6gACrms;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=47)]
        public float accy6gACrms;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=48)]
        public float accz6gACrms;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=49)]
        public float accx6gTest;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=50)]
        public float accy6gTest;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=51)]
        public float accz6gTest;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=52)]
        public float accx4gMean;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=53)]
        public float accy4gMean;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=54)]
        public float accz4gMean;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=55)]
        public float accx4gACrms;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=56)]
        public float accy4gACrms;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=57)]
        public float accz4gACrms;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=58)]
        public float accx4gTest;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=59)]
        public float accy4gTest;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=60)]
        public float accz4gTest;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=61)]
        public float accx9gMean;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=62)]
        public float accy9gMean;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=63)]
        public float accz9gMean;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=64)]
        public float accx9gAcrms;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=65)]
        public float accy9gAcrms;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=66)]
        public float accz9gAcrms;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=67)]
        public float accx9gTest;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=68)]
        public float accy9gTest;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=69)]
        public float accz9gTest;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=70)]
        public string acc15gData;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=71)]
        public string acc6gData;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=72)]
        public string acc4gData;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=73)]
        public string acc9gData;
        
        public SaveMP0727TestResultsRequestBody() {
        }
        
        public SaveMP0727TestResultsRequestBody(long Ini_ID, string Barcode, string FixtureId, float Vnoise, float VnoiseACrms, float Vref, float VrefACrms, float Voffset, float Ibias, float Vsupply, float VsupACrms, float Ileak, float VregOff, float VregOffACrms, float Vregmean, float VregACrms, float Iq, float Vsoftrip, float Vsoftrecover, float Vhardrecover, string FilterInputFs, string FilterGain, byte[] Baseline, float BaselineFs, string cmrrInput, string cmrrDB, float powerOffCurrent, byte[] current, float currentFs, bool fuseSoftResetPass, bool fuseHardResetPass, bool fuseIntegrity, byte[] accRangePass, float fuseHardResetTime, float accx15gMean, float accy15gMean, float accz15gMean, float accx15gACrms, float accy15gACrms, float accz15gACrms, float accx15gTest, float accy15gTest, float accz15gTest, float accx6gMean, float accy6gMean, float accz6gMean, float accx6gACrms, float accy6gACrms, float accz6gACrms, float accx6gTest, float accy6gTest, float accz6gTest, float accx4gMean, float accy4gMean, float accz4gMean, float accx4gACrms, float accy4gACrms, float accz4gACrms, float accx4gTest, float accy4gTest, float accz4gTest, float accx9gMean, float accy9gMean, float accz9gMean, float accx9gAcrms, float accy9gAcrms, float accz9gAcrms, float accx9gTest, float accy9gTest, float accz9gTest, string acc15gData, string acc6gData, string acc4gData, string acc9gData) {
            this.Ini_ID = Ini_ID;
            this.Barcode = Barcode;
            this.FixtureId = FixtureId;
            this.Vnoise = Vnoise;
            this.VnoiseACrms = VnoiseACrms;
            this.Vref = Vref;
            this.VrefACrms = VrefACrms;
            this.Voffset = Voffset;
            this.Ibias = Ibias;
            this.Vsupply = Vsupply;
            this.VsupACrms = VsupACrms;
            this.Ileak = Ileak;
            this.VregOff = VregOff;
            this.VregOffACrms = VregOffACrms;
            this.Vregmean = Vregmean;
            this.VregACrms = VregACrms;
            this.Iq = Iq;
            this.Vsoftrip = Vsoftrip;
            this.Vsoftrecover = Vsoftrecover;
            this.Vhardrecover = Vhardrecover;
            this.FilterInputFs = FilterInputFs;
            this.FilterGain = FilterGain;
            this.Baseline = Baseline;
            this.BaselineFs = BaselineFs;
            this.cmrrInput = cmrrInput;
            this.cmrrDB = cmrrDB;
            this.powerOffCurrent = powerOffCurrent;
            this.current = current;
            this.currentFs = currentFs;
            this.fuseSoftResetPass = fuseSoftResetPass;
            this.fuseHardResetPass = fuseHardResetPass;
            this.fuseIntegrity = fuseIntegrity;
            this.accRangePass = accRangePass;
            this.fuseHardResetTime = fuseHardResetTime;
            this.accx15gMean = accx15gMean;
            this.accy15gMean = accy15gMean;
            this.accz15gMean = accz15gMean;
            this.accx15gACrms = accx15gACrms;
            this.accy15gACrms = accy15gACrms;
            this.accz15gACrms = accz15gACrms;
            this.accx15gTest = accx15gTest;
            this.accy15gTest = accy15gTest;
            this.accz15gTest = accz15gTest;
            this.accx6gMean = accx6gMean;
            this.accy6gMean = accy6gMean;
            this.accz6gMean = accz6gMean;
            this.accx6gACrms = accx6gACrms;
            this.accy6gACrms = accy6gACrms;
            this.accz6gACrms = accz6gACrms;
            this.accx6gTest = accx6gTest;
            this.accy6gTest = accy6gTest;
            this.accz6gTest = accz6gTest;
            this.accx4gMean = accx4gMean;
            this.accy4gMean = accy4gMean;
            this.accz4gMean = accz4gMean;
            this.accx4gACrms = accx4gACrms;
            this.accy4gACrms = accy4gACrms;
            this.accz4gACrms = accz4gACrms;
            this.accx4gTest = accx4gTest;
            this.accy4gTest = accy4gTest;
            this.accz4gTest = accz4gTest;
            this.accx9gMean = accx9gMean;
            this.accy9gMean = accy9gMean;
            this.accz9gMean = accz9gMean;
            this.accx9gAcrms = accx9gAcrms;
            this.accy9gAcrms = accy9gAcrms;
            this.accz9gAcrms = accz9gAcrms;
            this.accx9gTest = accx9gTest;
            this.accy9gTest = accy9gTest;
            this.accz9gTest = accz9gTest;
            this.acc15gData = acc15gData;
            this.acc6gData = acc6gData;
            this.acc4gData = acc4gData;
            this.acc9gData = acc9gData;
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class SaveMP0721BTestResultsRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=0)]
        public long Ini_ID;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string Barcode;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string FixtureId;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=3)]
        public float Vsupply;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=4)]
        public float Vbuff1;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=5)]
        public float Vbuff2;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=6)]
        public float VbuffDiff;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=7)]
        public float VtbuffDiff;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=8)]
        public float Vbuff1Mean;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=9)]
        public float Vbuff2Mean;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=10)]
        public float Vbuff1ACrms;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=11)]
        public float Vbuff2ACrms;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=12)]
        public float VdiffNoise;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=13)]
        public float IbuffBias1;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=14)]
        public float IbuffBias2;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=15)]
        public float IqBuff;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=16)]
        public string Vbuff1Array;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=17)]
        public string Vbuff2Array;
        
        public SaveMP0721BTestResultsRequestBody() {
        }
        
        public SaveMP0721BTestResultsRequestBody(long Ini_ID, string Barcode, string FixtureId, float Vsupply, float Vbuff1, float Vbuff2, float VbuffDiff, float VtbuffDiff, float Vbuff1Mean, float Vbuff2Mean, float Vbuff1ACrms, float Vbuff2ACrms, float VdiffNoise, float IbuffBias1, float IbuffBias2, float IqBuff, string Vbuff1Array, string Vbuff2Array) {
            this.Ini_ID = Ini_ID;
            this.Barcode = Barcode;
            this.FixtureId = FixtureId;
            this.Vsupply = Vsupply;
            this.Vbuff1 = Vbuff1;
            this.Vbuff2 = Vbuff2;
            this.VbuffDiff = VbuffDiff;
            this.VtbuffDiff = VtbuffDiff;
            this.Vbuff1Mean = Vbuff1Mean;
            this.Vbuff2Mean = Vbuff2Mean;
            this.Vbuff1ACrms = Vbuff1ACrms;
            this.Vbuff2ACrms = Vbuff2ACrms;
            this.VdiffNoise = VdiffNoise;
            this.IbuffBias1 = IbuffBias1;
            this.IbuffBias2 = IbuffBias2;
            this.IqBuff = IqBuff;
            this.Vbuff1Array = Vbuff1Array;
            this.Vbuff2Array = Vbuff2Array;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class SaveMP0721BTestResultsResponseBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=0)]
        public long SaveMP0721BTestResultsResult;
        
        public SaveMP0721BTestResultsResponseBody() {
        }
        
        public SaveMP0721BTestResultsResponseBody(long SaveMP0721BTestResultsResult) {
            this.SaveMP0721BTestResultsResult = SaveMP0721BTestResultsResult;
        }
    }
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class SavePCB064TestResultsRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=0)]
        public long Ini_ID;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string serial;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string fixtureID;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=3)]
        public System.Nullable<double> leakCurrent;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=4)]
        public System.Nullable<bool> batteryCheck;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=5)]
        public double vReg;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=6)]
        public double vSupply;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=7)]
        public double vSupplyAcrms;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=8)]
        public double vRegOff;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=9)]
        public float onCurrent;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=10)]
        public double ampl_RX_2402;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=11)]
        public double ampl_RX_2440;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=12)]
        public double ampl_RX_2474;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=13)]
        public double ampl_TX_2402;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=14)]
        public double ampl_TX_2440;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=15)]
        public double ampl_TX_2474;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=16)]
        public double v_mean_ADC0;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=17)]
        public double v_mean_ADC1;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=18)]
        public double v_mean_ADC2;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=19)]
        public double v_mean_ADC16;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=20)]
        public double v_pkpk_ADC0;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=21)]
        public double v_pkpk_ADC1;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=22)]
        public double v_pkpk_ADC2;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=23)]
        public double v_pkpk_ADC16;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=24)]
        public bool isolation_verify_ADC0;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=25)]
        public bool isolation_verify_ADC1;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=26)]
        public bool isolation_verify_ADC2;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=27)]
        public bool isolation_verify_ADC16;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=28)]
        public bool isolation_verify_DIO;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=29)]
        public bool verify_a_pwr;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=30)]
        public bool verify_softFuse;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=31)]
        public float v_softFuseCheck;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=32)]
        public float v_softFuseRecover;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=33)]
        public float v_softFuseTrip;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=34)]
        public bool verify_softFuseReset;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=35)]
        public bool verify_hardFuse;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=36)]
        public float hard_fuse_reset_time;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=37)]
        public float v_hardFuseRecover;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=38)]
        public bool verify_hardFuseReset;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=39)]
        public bool verify_hardFuseIntegrity;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=40)]
        public bool verify_fuseIntegrity;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=41)]
        public string batchInfo;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=42)]
        public string comments;
        
        public SavePCB064TestResultsRequestBody() {
        }
        
        public SavePCB064TestResultsRequestBody(long Ini_ID, string serial, string fixtureID, System.Nullable<double> leakCurrent, System.Nullable<bool> batteryCheck, double vReg, double vSupply, double vSupplyAcrms, double vRegOff, float onCurrent, double ampl_RX_2402, double ampl_RX_2440, double ampl_RX_2474, double ampl_TX_2402, double ampl_TX_2440, double ampl_TX_2474, double v_mean_ADC0, double v_mean_ADC1, double v_mean_ADC2, double v_mean_ADC16, double v_pkpk_ADC0, double v_pkpk_ADC1, double v_pkpk_ADC2, double v_pkpk_ADC16, bool isolation_verify_ADC0, bool isolation_verify_ADC1, bool isolation_verify_ADC2, bool isolation_verify_ADC16, bool isolation_verify_DIO, bool verify_a_pwr, bool verify_softFuse, float v_softFuseCheck, float v_softFuseRecover, float v_softFuseTrip, bool verify_softFuseReset, bool verify_hardFuse, float hard_fuse_reset_time, float v_hardFuseRecover, bool verify_hardFuseReset, bool verify_hardFuseIntegrity, bool verify_fuseIntegrity, string batchInfo, string comments) {
            this.Ini_ID = Ini_ID;
            this.serial = serial;
            this.fixtureID = fixtureID;
            this.leakCurrent = leakCurrent;
            this.batteryCheck = batteryCheck;
            this.vReg = vReg;
            this.vSupply = vSupply;
            this.vSupplyAcrms = vSupplyAcrms;
            this.vRegOff = vRegOff;
            this.onCurrent = onCurrent;
            this.ampl_RX_2402 = ampl_RX_2402;
            this.ampl_RX_2440 = ampl_RX_2440;
            this.ampl_RX_2474 = ampl_RX_2474;
            this.ampl_TX_2402 = ampl_TX_2402;
            this.ampl_TX_2440 = ampl_TX_2440;
            this.ampl_TX_2474 = ampl_TX_2474;
            this.v_mean_ADC0 = v_mean_ADC0;
            this.v_mean_ADC1 = v_mean_ADC1;
            this.v_mean_ADC2 = v_mean_ADC2;
            this.v_mean_ADC16 = v_mean_ADC16;
            this.v_pkpk_ADC0 = v_pkpk_ADC0;
            this.v_pkpk_ADC1 = v_pkpk_ADC1;
            this.v_pkpk_ADC2 = v_pkpk_ADC2;
            this.v_pkpk_ADC16 = v_pkpk_ADC16;
            this.isolation_verify_ADC0 = isolation_verify_ADC0;
            this.isolation_verify_ADC1 = isolation_verify_ADC1;
            this.isolation_verify_ADC2 = isolation_verify_ADC2;
            this.isolation_verify_ADC16 = isolation_verify_ADC16;
            this.isolation_verify_DIO = isolation_verify_DIO;
            this.verify_a_pwr = verify_a_pwr;
            this.verify_softFuse = verify_softFuse;
            this.v_softFuseCheck = v_softFuseCheck;
            this.v_softFuseRecover = v_softFuseRecover;
            this.v_softFuseTrip = v_softFuseTrip;
            this.verify_softFuseReset = verify_softFuseReset;
            this.verify_hardFuse = verify_hardFuse;
            this.hard_fuse_reset_time = hard_fuse_reset_time;
            this.v_hardFuseRecover = v_hardFuseRecover;
            this.verify_hardFuseReset = verify_hardFuseReset;
            this.verify_hardFuseIntegrity = verify_hardFuseIntegrity;
            this.verify_fuseIntegrity = verify_fuseIntegrity;
            this.batchInfo = batchInfo;
            this.comments = comments;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class SavePCB064TestResultsResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="SavePCB064TestResultsResponse", Namespace="http://tempuri.org/", Order=0)]
        public TrignoTesterCommon.SmartSensorServiceReference.SavePCB064TestResultsResponseBody Body;
        
        public SavePCB064TestResultsResponse() {
        }
        
        public SavePCB064TestResultsResponse(TrignoTesterCommon.SmartSensorServiceReference.SavePCB064TestResultsResponseBody Body) {
            this.Body = Body;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class SavePCB064TestResultsResponseBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=0)]
        public long SavePCB064TestResultsResult;
        
        public SavePCB064TestResultsResponseBody() {
        }
        
        public SavePCB064TestResultsResponseBody(long SavePCB064TestResultsResult) {
            this.SavePCB064TestResultsResult = SavePCB064TestResultsResult;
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

#pragma warning restore 1591
