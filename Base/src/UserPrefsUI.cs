using System.Windows.Forms;


namespace Base 
{
    public class UserPrefsUI : UserControl, IParameterizedBlock
    {
        protected IParameterizedBlockUIHost mInHost = null;
        /// <summary>
        /// Stays -1 until a host assigns TemplateID.
        /// </summary>
        private int mTemplateIndex = -1; // the index of the template
        protected object m = null;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Constructor.
        /// </summary>
        public UserPrefsUI()
        {
            InitializeComponent();
        }


        /// <summary>
        /// Serializes the parameters returned by GetParameters to a byte array.
        /// </summary>
        /// <returns></returns>
        public virtual byte[] SerializeParameters()
        {
            // Unless GetParameters is overridden, this serializes an empty ObjectList.
            object o = GetParameters();
			return Utilities.Utilities.SerializeOneObject(o);
        }

        /// <summary>
        /// Re-creates the parameters from a byte array and applies them.
        /// </summary>
        /// <param name="inFromThisStream"></param>
        public virtual void DeserializeParameters(byte[] inFromThisStream)
        {
			// The deserialized object is kept in m before it is applied. The base SetParameters
			// ignores it, so subclasses must override SetParameters to use it.
			m = Utilities.Utilities.DeserializeStream(inFromThisStream);
			SetParameters(m);
        }


        /// <summary>
        /// Returns the list of parameters; empty by default.
        /// </summary>
        /// <returns></returns>
        public virtual Utilities.ObjectList GetParameters()
        {
			// A new list is built on each call, so callers never share one instance.
			Utilities.ObjectList newList = new Utilities.ObjectList();
            return newList;
        }

        /// <summary>
        /// Sets the current params..
        /// </summary>
        /// <param name="inTopObj"></param>
        public virtual void SetParameters(object inTopObj)
        {
        }

        /// <summary>
        /// Compares two streams for equality.
        /// This should be overriden to do "deeper" comparisons -- if not,
        /// the two streams are compared as deserialized objects.
        /// </summary>
        /// <param name="inA"></param>
        /// <param name="inB"></param>
        /// <returns></returns>
        public virtual bool ParameterStreamsEqual(byte[] inA, byte[] inB)
        {
            return Utilities.Utilities.CompareStreamsAsObjects(inA, inB);
        }
        
        public virtual void UpdateUIFromParameters()
        {
        }

        /// <summary>
        /// Allows display of parameters UI (should return true)
        /// </summary>
        /// <returns></returns>
        public virtual bool CanDisplayParameters()
        {
            return true;
        }
        
        /// <summary>
        /// Show the UI for editing the parameters
        /// a tad different from a FileSource - instead of a dialog, its a 
        /// dockable control in the host control
        /// </summary>
        public virtual void DisplayParametersUI(IParameterizedBlockUIHost inHost)
        {
            // Kept so subclasses can reach the host after the panel is shown.
            mInHost = inHost;
            // Removes whatever the host panel held before, so this control is the only one shown
            // in it.
            mInHost.HostPanel.Controls.Clear();
            mInHost.HostPanel.Controls.Add(this);
            // Fill docking is set after the control joins the panel, so it sizes to the host
            // panel.
            Dock = DockStyle.Fill;
            // Runs after docking so the controls are refreshed from the current parameters each
            // time the panel is shown.
            UpdateUIFromParameters();
        }
        
        /// <summary>
        /// Called when you are "done" with the object -- the host knows that
        /// the editing has ended, and the dialog has been destroyed.
        /// </summary>
        public virtual void DoneDisplayParameters()
        {
        }

        /// <summary>
        /// The index of the template being edited.
        /// </summary>
        public virtual int TemplateID
        {
            get { return mTemplateIndex; }
            set { mTemplateIndex = value; }
        }

    #region Windows Form Designer generated code

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null) 
	  {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
	{
		this.components = new System.ComponentModel.Container();
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
	}
	#endregion
    }
}
