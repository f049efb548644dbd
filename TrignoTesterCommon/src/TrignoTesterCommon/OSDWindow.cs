using System;
using System.Windows.Forms;
using System.Threading;

namespace TrignoTesterCommon
{
    public partial class OSDWindow : Form
    {
        /// <summary>
        /// Full-screen, borderless and topmost window used to show operator messages over the whole
        /// primary working area.
        /// </summary>
        public OSDWindow()
        {
            InitializeComponent();
            // Location and Size are set after InitializeComponent so they replace the designer's
            // fixed 847x410 layout.
            this.Location = Screen.PrimaryScreen.WorkingArea.Location;
            this.Size = Screen.PrimaryScreen.WorkingArea.Size;
        }

        public string DisplayText
        {
            set { labelOSD.Text = value; }
        }

        private static Thread ms_oThread = null;
        private static OSDWindow ms_frmOSD = null;

        private struct Params
        {
            public string text;
            public bool showOK;
        }

        /// <summary>
        /// Thread entry point; p must be a boxed Params, or the casts throw. Application.Run keeps
        /// this thread's message loop alive until the form closes.
        /// </summary>
        private static void ShowForm(object p)
        {
            OSDWindow.ms_frmOSD = new OSDWindow();
            ms_frmOSD.DisplayText = ((Params)p).text;
            ms_frmOSD.ShowButton(((Params)p).showOK);
            System.Windows.Forms.Application.Run(ms_frmOSD);
        }

        public static void ShowOSDText(string text, bool showOK)
        {
            // Without the OK button the form gets its own background STA thread, so the caller
            // returns at once and the thread ends with the process.
            if (!showOK)  //show non-blocking form
            {
                ms_frmOSD = null;
                ms_oThread = new Thread(new ParameterizedThreadStart(OSDWindow.ShowForm));
                ms_oThread.IsBackground = true;
                ms_oThread.SetApartmentState(ApartmentState.STA);
                Params p = new Params();
                p.text = text;
                p.showOK = showOK;
                ms_oThread.Start(p);
                // The form is made on its own thread; CloseOSD can reach it once it has a handle.
                while (ms_oThread.IsAlive && (ms_frmOSD == null || !ms_frmOSD.IsHandleCreated))
                    Thread.Sleep(10);
            }
            else   //show form that must be closed to return control to thread
            {
                
                // With the OK button the form runs on the caller's thread, and Application.Run
                // blocks until the operator presses OK.
                ms_frmOSD = new OSDWindow();
                ms_frmOSD.DisplayText = text;
                ms_frmOSD.ShowButton(showOK);
                System.Windows.Forms.Application.Run(ms_frmOSD);
            }
        }

        /// <summary>
        /// Closes whichever form was created last, since ms_frmOSD is overwritten on each show. It
        /// throws if no form was ever shown. The form is closed on its own thread, whichever
        /// thread calls.
        /// </summary>
        public static void CloseOSD()
        {
            ms_frmOSD.Invoke((MethodInvoker)ms_frmOSD.Close);
        }

        private void button1_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        public void ShowButton(bool showButton)
        {
            button1.Visible = showButton;
        }
    }
}
