// The WCF Data Services client of the TPM RF test results service (entity sets TPMRfTestResults,
// TPMRfRxTests, TPMRfAccTests), in the style of a generated service reference.
namespace TrignoTesterCommon.testdbservice {
    
    /// <summary>
    /// There are no comments for testdbEntities in the schema.
    /// </summary>
    public partial class testdbEntities : global::System.Data.Services.Client.DataServiceContext {
        
        /// <summary>
        /// Every request the context builds is addressed relative to serviceRoot, which the base
        /// class keeps. All three entity sets named below resolve under that one root, so it has to
        /// be the root that serves TPMRfTestResults, TPMRfRxTests and TPMRfAccTests together.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Services.Design", "1.0.0")]
        public testdbEntities(global::System.Uri serviceRoot) : 
                base(serviceRoot) {
        }
        
        /// <summary>
        /// Queues a result row for insertion. AddObject marks the object as Added in the context's
        /// change tracking, and nothing reaches the service until SaveChanges is called on this
        /// same context. Passing an instance the context already tracks throws rather than queuing
        /// a second insert.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Services.Design", "1.0.0")]
        public void AddToTPMRfTestResults(TPMRfTestResult tPMRfTestResult) {
            // The string literal is the only tie between this method and the service's entity set,
            // and the client cannot check it against the service when adding. A wrong name only
            // fails once SaveChanges sends the request, so this literal and the EntitySetAttribute
            // on TPMRfTestResult must change together.
            base.AddObject("TPMRfTestResults", tPMRfTestResult);
        }
        
        /// <summary>
        /// Works like AddToTPMRfTestResults but queues into TPMRfRxTests. The context does not
        /// relate a queued TPMRfRxTest to any TPMRfTestResult; the only connection sent is whatever
        /// number the caller has put in its TPMRfTestID.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Services.Design", "1.0.0")]
        public void AddToTPMRfRxTests(TPMRfRxTest tPMRfRxTest) {
            base.AddObject("TPMRfRxTests", tPMRfRxTest);
        }
        
        /// <summary>
        /// Works like AddToTPMRfTestResults but queues into TPMRfAccTests. As with the other rows,
        /// no link to a result entity is formed by adding it; only the TPMRfTestID value set on the
        /// object is sent.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Services.Design", "1.0.0")]
        public void AddToTPMRfAccTests(TPMRfAccTest tPMRfAccTest) {
            base.AddObject("TPMRfAccTests", tPMRfAccTest);
        }
    }
    
    /// <summary>
    /// There are no comments for TPMRfTestResult in the schema.
    /// </summary>
    [global::System.Data.Services.Common.EntitySetAttribute("TPMRfTestResults")]
    [global::System.Data.Services.Common.DataServiceKeyAttribute("ID")]
    public partial class TPMRfTestResult {
        
        /// <summary>
        /// This is the key declared by DataServiceKeyAttribute("ID"), and the context uses its
        /// value to address an existing entity in the set, for example on updates and deletes. The
        /// client maps public properties to service properties by exact name, so renaming this or
        /// any property below breaks the mapping unless the service changes too.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Services.Design", "1.0.0")]
        public long ID {
            // The accessors only read and write the backing field, with no validation and no
            // change notification. Once an entity is tracked as unchanged, a later edit is sent at
            // the next SaveChanges only if UpdateObject is called for it on the context.
            get {
                return this._ID;
            }
            set {
                this._ID = value;
            }
        }
        
        /// <summary>
        /// Holds 0 until a caller sets it or the context fills it from a service response.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Services.Design", "1.0.0")]
        private long _ID;
        
        /// <summary>
        /// A TestDate that is never set stays at DateTime.MinValue, and that value is what gets
        /// sent.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Services.Design", "1.0.0")]
        public global::System.DateTime TestDate {
            get {
                return this._TestDate;
            }
            set {
                this._TestDate = value;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Services.Design", "1.0.0")]
        private global::System.DateTime _TestDate;
        
        /// <summary>
        /// Strings may be null on the client side; a null is sent as a null property value and is
        /// not turned into an empty string.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Services.Design", "1.0.0")]
        public string DutSerial {
            get {
                return this._DutSerial;
            }
            set {
                this._DutSerial = value;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Services.Design", "1.0.0")]
        private string _DutSerial;
        
        /// <summary>
        /// FixtureFirmware and DutFirmware are independent strings with no format checked here, so
        /// whatever text the caller sets is stored as given.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Services.Design", "1.0.0")]
        public string FixtureFirmware {
            get {
                return this._FixtureFirmware;
            }
            set {
                this._FixtureFirmware = value;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Services.Design", "1.0.0")]
        private string _FixtureFirmware;
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Services.Design", "1.0.0")]
        public string DutFirmware {
            get {
                return this._DutFirmware;
            }
            set {
                this._DutFirmware = value;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Services.Design", "1.0.0")]
        private string _DutFirmware;
        
        /// <summary>
        /// The doubles in this class carry no unit of their own and are sent exactly as set, so the
        /// code that fills an entity and the service must agree on each value's scale.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Services.Design", "1.0.0")]
        public double OnCurrent {
            get {
                return this._OnCurrent;
            }
            set {
                this._OnCurrent = value;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Services.Design", "1.0.0")]
        private double _OnCurrent;
        
        /// <summary>
        /// ButtonSoft1Test through ButtonEnterTest are eight non-nullable bools. A flag never set
        /// reads as false and is sent as false, so it cannot be told apart from one that was set to
        /// false.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Services.Design", "1.0.0")]
        public bool ButtonSoft1Test {
            get {
                return this._ButtonSoft1Test;
            }
            set {
                this._ButtonSoft1Test = value;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Services.Design", "1.0.0")]
        private bool _ButtonSoft1Test;
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Services.Design", "1.0.0")]
        public bool ButtonSoft2Test {
            get {
                return this._ButtonSoft2Test;
            }
            set {
                this._ButtonSoft2Test = value;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Services.Design", "1.0.0")]
        private bool _ButtonSoft2Test;
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Services.Design", "1.0.0")]
        public bool ButtonSoft3Test {
            get {
                return this._ButtonSoft3Test;
            }
            set {
                this._ButtonSoft3Test = value;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Services.Design", "1.0.0")]
        private bool _ButtonSoft3Test;
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Services.Design", "1.0.0")]
        public bool ButtonLeftTest {
            get {
                return this._ButtonLeftTest;
            }
            set {
                this._ButtonLeftTest = value;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Services.Design", "1.0.0")]
        private bool _ButtonLeftTest;
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Services.Design", "1.0.0")]
        public bool ButtonRightTest {
            get {
                return this._ButtonRightTest;
            }
            set {
                this._ButtonRightTest = value;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Services.Design", "1.0.0")]
        private bool _ButtonRightTest;
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Services.Design", "1.0.0")]
        public bool ButtonUpTest {
            get {
                return this._ButtonUpTest;
            }
            set {
                this._ButtonUpTest = value;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Services.Design", "1.0.0")]
        private bool _ButtonUpTest;
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Services.Design", "1.0.0")]
        public bool ButtonDownTest {
            get {
                return this._ButtonDownTest;
            }
            set {
                this._ButtonDownTest = value;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Services.Design", "1.0.0")]
        private bool _ButtonDownTest;
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Services.Design", "1.0.0")]
        public bool ButtonEnterTest {
            get {
                return this._ButtonEnterTest;
            }
            set {
                this._ButtonEnterTest = value;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Services.Design", "1.0.0")]
        private bool _ButtonEnterTest;
        
        /// <summary>
        /// RadiosOnCurrent is a separate reading from OnCurrent, and nothing here derives either
        /// one from the other.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Services.Design", "1.0.0")]
        public double RadiosOnCurrent {
            get {
                return this._RadiosOnCurrent;
            }
            set {
                this._RadiosOnCurrent = value;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Services.Design", "1.0.0")]
        private double _RadiosOnCurrent;
        
        /// <summary>
        /// Supply33V and Supply27V are plain doubles, stored as set like OnCurrent; no range is
        /// checked.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Services.Design", "1.0.0")]
        public double Supply33V {
            get {
                return this._Supply33V;
            }
            set {
                this._Supply33V = value;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Services.Design", "1.0.0")]
        private double _Supply33V;
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Services.Design", "1.0.0")]
        public double Supply27V {
            get {
                return this._Supply27V;
            }
            set {
                this._Supply27V = value;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Services.Design", "1.0.0")]
        private double _Supply27V;
        
        /// <summary>
        /// LnaLowCurrent, LnaHighCurrent and LnaBypassCurrent are three independent readings, one
        /// per property. None is computed from the others in this class.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Services.Design", "1.0.0")]
        public double LnaLowCurrent {
            get {
                return this._LnaLowCurrent;
            }
            set {
                this._LnaLowCurrent = value;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Services.Design", "1.0.0")]
        private double _LnaLowCurrent;
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Services.Design", "1.0.0")]
        public double LnaHighCurrent {
            get {
                return this._LnaHighCurrent;
            }
            set {
                this._LnaHighCurrent = value;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Services.Design", "1.0.0")]
        private double _LnaHighCurrent;
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Services.Design", "1.0.0")]
        public double LnaBypassCurrent {
            get {
                return this._LnaBypassCurrent;
            }
            set {
                this._LnaBypassCurrent = value;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Services.Design", "1.0.0")]
        private double _LnaBypassCurrent;
        
        /// <summary>
        /// Pa1Current and Vcont follow the same plain pattern: an unset value is sent as 0.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Services.Design", "1.0.0")]
        public double Pa1Current {
            get {
                return this._Pa1Current;
            }
            set {
                this._Pa1Current = value;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Services.Design", "1.0.0")]
        private double _Pa1Current;
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Services.Design", "1.0.0")]
        public double Vcont {
            get {
                return this._Vcont;
            }
            set {
                this._Vcont = value;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Services.Design", "1.0.0")]
        private double _Vcont;
        
        /// <summary>
        /// CheckRadio1 to CheckRadio4, CheckRadio and CheckRadioOmap are free-text strings. The
        /// class keeps no count or list of radios, so another one would need a new property here
        /// and a matching one on the service.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Services.Design", "1.0.0")]
        public string CheckRadio1 {
            get {
                return this._CheckRadio1;
            }
            set {
                this._CheckRadio1 = value;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Services.Design", "1.0.0")]
        private string _CheckRadio1;
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Services.Design", "1.0.0")]
        public string CheckRadio2 {
            get {
                return this._CheckRadio2;
            }
            set {
                this._CheckRadio2 = value;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Services.Design", "1.0.0")]
        private string _CheckRadio2;
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Services.Design", "1.0.0")]
        public string CheckRadio3 {
            get {
                return this._CheckRadio3;
            }
            set {
                this._CheckRadio3 = value;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Services.Design", "1.0.0")]
        private string _CheckRadio3;
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Services.Design", "1.0.0")]
        public string CheckRadio4 {
            get {
                return this._CheckRadio4;
            }
            set {
                this._CheckRadio4 = value;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Services.Design", "1.0.0")]
        private string _CheckRadio4;
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Services.Design", "1.0.0")]
        public string CheckRadio {
            get {
                return this._CheckRadio;
            }
            set {
                this._CheckRadio = value;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Services.Design", "1.0.0")]
        private string _CheckRadio;
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Services.Design", "1.0.0")]
        public string CheckRadioOmap {
            get {
                return this._CheckRadioOmap;
            }
            set {
                this._CheckRadioOmap = value;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Services.Design", "1.0.0")]
        private string _CheckRadioOmap;
        
        /// <summary>
        /// The Tx properties come in groups keyed by a number. The 2402 group has CurrentRms,
        /// Power, OmapPower and FixtureCal, while the 2440 and 2474 groups have no OmapPower, so
        /// code that fills all three groups the same way has to treat 2402 apart.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Services.Design", "1.0.0")]
        public double Tx2402CurrentRms {
            get {
                return this._Tx2402CurrentRms;
            }
            set {
                this._Tx2402CurrentRms = value;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Services.Design", "1.0.0")]
        private double _Tx2402CurrentRms;
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Services.Design", "1.0.0")]
        public double Tx2402Power {
            get {
                return this._Tx2402Power;
            }
            set {
                this._Tx2402Power = value;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Services.Design", "1.0.0")]
        private double _Tx2402Power;
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Services.Design", "1.0.0")]
        public double Tx2402OmapPower {
            get {
                return this._Tx2402OmapPower;
            }
            set {
                this._Tx2402OmapPower = value;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Services.Design", "1.0.0")]
        private double _Tx2402OmapPower;
        
        /// <summary>
        /// FixtureCal is stored beside Power as a value of its own, and nothing in this class
        /// applies it to Power. Whether Power already includes it is decided by the code that fills
        /// the entity; the same holds for the 2440 and 2474 groups and for TPMRfRxTest.FixtureCal.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Services.Design", "1.0.0")]
        public double Tx2402FixtureCal {
            get {
                return this._Tx2402FixtureCal;
            }
            set {
                this._Tx2402FixtureCal = value;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Services.Design", "1.0.0")]
        private double _Tx2402FixtureCal;
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Services.Design", "1.0.0")]
        public double Tx2440CurrentRms {
            get {
                return this._Tx2440CurrentRms;
            }
            set {
                this._Tx2440CurrentRms = value;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Services.Design", "1.0.0")]
        private double _Tx2440CurrentRms;
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Services.Design", "1.0.0")]
        public double Tx2440Power {
            get {
                return this._Tx2440Power;
            }
            set {
                this._Tx2440Power = value;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Services.Design", "1.0.0")]
        private double _Tx2440Power;
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Services.Design", "1.0.0")]
        public double Tx2440FixtureCal {
            get {
                return this._Tx2440FixtureCal;
            }
            set {
                this._Tx2440FixtureCal = value;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Services.Design", "1.0.0")]
        private double _Tx2440FixtureCal;
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Services.Design", "1.0.0")]
        public double Tx2474CurrentRms {
            get {
                return this._Tx2474CurrentRms;
            }
            set {
                this._Tx2474CurrentRms = value;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Services.Design", "1.0.0")]
        private double _Tx2474CurrentRms;
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Services.Design", "1.0.0")]
        public double Tx2474Power {
            get {
                return this._Tx2474Power;
            }
            set {
                this._Tx2474Power = value;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Services.Design", "1.0.0")]
        private double _Tx2474Power;
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Services.Design", "1.0.0")]
        public double Tx2474FixtureCal {
            get {
                return this._Tx2474FixtureCal;
            }
            set {
                this._Tx2474FixtureCal = value;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Services.Design", "1.0.0")]
        private double _Tx2474FixtureCal;
        
        /// <summary>
        /// Comments is free text and may be null.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Services.Design", "1.0.0")]
        public string Comments {
            get {
                return this._Comments;
            }
            set {
                this._Comments = value;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Services.Design", "1.0.0")]
        private string _Comments;
    }
    
    /// <summary>
    /// There are no comments for TPMRfRxTest in the schema.
    /// </summary>
    [global::System.Data.Services.Common.EntitySetAttribute("TPMRfRxTests")]
    [global::System.Data.Services.Common.DataServiceKeyAttribute("ID")]
    public partial class TPMRfRxTest {
        
        /// <summary>
        /// This is the row's own key, distinct from TPMRfTestID; both are long, so the row's ID and
        /// the result number it carries are separate values.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Services.Design", "1.0.0")]
        public long ID {
            get {
                return this._ID;
            }
            set {
                this._ID = value;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Services.Design", "1.0.0")]
        private long _ID;
        
        /// <summary>
        /// TPMRfTestID is a plain long, not a navigation property, so the context neither fills it
        /// in nor orders inserts by it. It has to hold the intended result's ID before SaveChanges;
        /// left unset, it is sent as 0.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Services.Design", "1.0.0")]
        public long TPMRfTestID {
            get {
                return this._TPMRfTestID;
            }
            set {
                this._TPMRfTestID = value;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Services.Design", "1.0.0")]
        private long _TPMRfTestID;
        
        /// <summary>
        /// Radio and Freq are int, so they carry whole numbers only; a fractional value has to be
        /// rounded or cut by the caller before it is assigned.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Services.Design", "1.0.0")]
        public int Radio {
            get {
                return this._Radio;
            }
            set {
                this._Radio = value;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Services.Design", "1.0.0")]
        private int _Radio;
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Services.Design", "1.0.0")]
        public int Freq {
            get {
                return this._Freq;
            }
            set {
                this._Freq = value;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Services.Design", "1.0.0")]
        private int _Freq;
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Services.Design", "1.0.0")]
        public double Power {
            get {
                return this._Power;
            }
            set {
                this._Power = value;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Services.Design", "1.0.0")]
        private double _Power;
        
        /// <summary>
        /// ProportionRecv is a double with no range enforced here, so any value is stored as given.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Services.Design", "1.0.0")]
        public double ProportionRecv {
            get {
                return this._ProportionRecv;
            }
            set {
                this._ProportionRecv = value;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Services.Design", "1.0.0")]
        private double _ProportionRecv;
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Services.Design", "1.0.0")]
        public double FixtureCal {
            get {
                return this._FixtureCal;
            }
            set {
                this._FixtureCal = value;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Services.Design", "1.0.0")]
        private double _FixtureCal;
    }
    
    /// <summary>
    /// There are no comments for TPMRfAccTest in the schema.
    /// </summary>
    [global::System.Data.Services.Common.EntitySetAttribute("TPMRfAccTests")]
    [global::System.Data.Services.Common.DataServiceKeyAttribute("ID")]
    public partial class TPMRfAccTest {
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Services.Design", "1.0.0")]
        public long ID {
            get {
                return this._ID;
            }
            set {
                this._ID = value;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Services.Design", "1.0.0")]
        private long _ID;
        
        /// <summary>
        /// Like TPMRfRxTest.TPMRfTestID, this is a plain long that the caller must set before
        /// saving; the context forms no relation from it.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Services.Design", "1.0.0")]
        public long TPMRfTestID {
            get {
                return this._TPMRfTestID;
            }
            set {
                this._TPMRfTestID = value;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Services.Design", "1.0.0")]
        private long _TPMRfTestID;
        
        /// <summary>
        /// Axis is free text with no allowed set of values enforced here. The same axis written
        /// with different spelling or case is stored as a different value.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Services.Design", "1.0.0")]
        public string Axis {
            get {
                return this._Axis;
            }
            set {
                this._Axis = value;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Services.Design", "1.0.0")]
        private string _Axis;
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Services.Design", "1.0.0")]
        public double Range {
            get {
                return this._Range;
            }
            set {
                this._Range = value;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Services.Design", "1.0.0")]
        private double _Range;
        
        /// <summary>
        /// An unset IsOffset is false, the same as one explicitly set to false.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Services.Design", "1.0.0")]
        public bool IsOffset {
            get {
                return this._IsOffset;
            }
            set {
                this._IsOffset = value;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Services.Design", "1.0.0")]
        private bool _IsOffset;
        
        /// <summary>
        /// Value is stored as given; Axis, Range and IsOffset sit beside it, and none of them
        /// alters it in this class.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Services.Design", "1.0.0")]
        public double Value {
            get {
                return this._Value;
            }
            set {
                this._Value = value;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Services.Design", "1.0.0")]
        private double _Value;
    }
}
