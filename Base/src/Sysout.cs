using System;
using System.Collections.Generic;
using System.Linq;

namespace Base
{
	// The singleton...
	public class Sysout
	{
		// The mother form:
		private static System.Windows.Forms.Form mMainForm = null;
        /// <summary>
        /// Dpi by default. Forms read this so that all windows scale the same way.
        /// </summary>
        private static System.Windows.Forms.AutoScaleMode mGlobalAutoScaleMode =
            System.Windows.Forms.AutoScaleMode.Dpi;
		private object sysoutLock = new object();
		private System.Windows.Forms.NotifyIcon mNotificationIcon = null;

		// Our messasge bar:
		private MessageBar mMessageBar = null;

		// Our handle to the focused1/second control:

		private static IntPtr mFocusedControlHwnd = IntPtr.Zero;

		// Our log file:
		private const string kLogFileName = "EW4AppLog";
		/// <summary>
		/// Size in bytes. A log larger than this is deleted only when the singleton is created,
		/// never while it runs.
		/// </summary>
		private const long kMaxLogFileSize = 2048;

		// Our buffer that we're going to save:
		private const int kNumSysoutLines = 500;
		/// <summary>
		/// Circular buffer of the last 500 user messages. gBufferPosition points at the next slot
		/// to write, which is also the oldest entry once the buffer has wrapped.
		/// </summary>
		public static string[] gSysoutBuffer = new string[kNumSysoutLines];
		public static int gBufferPosition = 0;

		// Our flashing controls:
		private delegate void FlashControlCallback(System.Windows.Forms.Control inControl, System.Drawing.Color inFlashColor);

        // Our class containing info that we need to flash and un-flash our controls:
        public class FlashControlData
        {
            public int Ticks;
            public System.Windows.Forms.Control FlashControl;
            public System.Drawing.Color OrigColor;
            public System.Drawing.Color FlashColor;
        }/*FlashControlData*/

        // Our list o' controls to flash:
        private static List<FlashControlData> mFlashData;
        /// <summary>
        /// Countdown in timer ticks: 20 ticks × 100 ms = 2 seconds of flashing.
        /// </summary>
        private const int kFlashTime = 20;

        // Our timer to countdown to the next flash "tick"
        private static System.Windows.Forms.Timer mFlashTimer = new System.Windows.Forms.Timer();

		#region Singleton Guts
		// Our Nested singleton class:
		private class Nested
		{
			/// <summary>
			/// Built on the first Get(), which also installs the trace listener and the flash
			/// timer.
			/// </summary>
			internal static readonly Sysout instance = new Sysout();
		}/*Nested*/
		#endregion Singleton Guts

		// The real singleton's C-tor:
		public Sysout()
		{
			// Delete the log file if it's pretty big...
			string UserPath = System.Windows.Forms.Application.UserAppDataPath;
			if (System.IO.File.Exists(UserPath + System.IO.Path.DirectorySeparatorChar + kLogFileName + ".log")
				&& new System.IO.FileInfo(UserPath + System.IO.Path.DirectorySeparatorChar + kLogFileName + ".log").Length > kMaxLogFileSize)
				System.IO.File.Delete(UserPath + System.IO.Path.DirectorySeparatorChar + kLogFileName + ".log");

			// Log it to a file:
			Microsoft.VisualBasic.Logging.FileLogTraceListener oLog = new Microsoft.VisualBasic.Logging.FileLogTraceListener(kLogFileName);
			oLog.Location = Microsoft.VisualBasic.Logging.LogFileLocation.LocalUserApplicationDirectory;
			oLog.BaseFileName = kLogFileName;
			// Everything passed to Trace.WriteLine from here on also goes to this file.
			System.Diagnostics.Trace.Listeners.Add(oLog);

            // Our flash controls:
            mFlashData = new List<FlashControlData>();
            // A Windows Forms timer raises Tick on the UI thread, so the handler can change
            // control colours directly.
            mFlashTimer.Tick += new EventHandler(mFlashTimer_Tick);
            // 100 ms per tick; kFlashTime counts in these ticks.
            mFlashTimer.Interval = 100;

			// Flushes the trace at exit so buffered log lines reach the file.
			System.Windows.Forms.Application.ApplicationExit += new EventHandler(Application_ApplicationExit);
		}/*C-tor*/

		// Our singelton Getter
		public static Sysout Get() { return Nested.instance; }

		// Reference to the main window -- singleton class for our sysout:
		public static System.Windows.Forms.Form MF
		{
			get { return mMainForm; }
			set { mMainForm = value; }
		}/*MF*/

        /// <summary>
        /// If we are changing the UI scaling factor, we have to do it globally our the physical scale of
        /// our main window will be different than our scaled windows...
        /// 
        /// All forms have this property.
        /// </summary>
        public static System.Windows.Forms.AutoScaleMode GlobalAutoScaleMode
        {
            get { return Sysout.mGlobalAutoScaleMode; }
            set { Sysout.mGlobalAutoScaleMode = value; }
        }/*GlobalAutoScaleMode*/

		// Get the currently focused control:
		public static IntPtr FocusedControlHwnd
		{
			get { return mFocusedControlHwnd; }
			set { mFocusedControlHwnd = value; }
		}/*FocusedControlHwnd*/

		/// <summary>
		/// Displays a message to the user on a message bar if one exists, or as a notification balloon if not..
		/// </summary>
		/// <param name="inMessage">Message to display to user</param>
		/// <param name="inSeverity">severity of message</param>
		public bool DisplayUserMessage(EMessageSeverity inSeverity, string inMessage)
		{
			// See if we have to flash it - don't flash it every time -- only for errors,
			// fatal errors or incorrect data.
			bool DoFlash = inSeverity == EMessageSeverity.eError
						   || inSeverity == EMessageSeverity.eFatal
						   || inSeverity == EMessageSeverity.eIncorrectData;

			// First off, lets prefix the message with the current time:
			string FullMessage = DateTime.Now.ToString() + " " + inMessage;

			// Add it to the log:
			System.Diagnostics.Trace.WriteLine(FullMessage);

			// Determine what the message bar icon should be:
			System.Drawing.Image MessageBarIcon;
			// IncorrectData shares the warning icon. Unknown severities get the information icon.
			switch (inSeverity)
			{
				// Information message:
				case EMessageSeverity.eInformational:
					MessageBarIcon = System.Drawing.SystemIcons.Information.ToBitmap();
					break;

				// warning messages:
				case EMessageSeverity.eIncorrectData:
				case EMessageSeverity.eWarning:
					MessageBarIcon = System.Drawing.SystemIcons.Warning.ToBitmap();
					break;

				// error and fatal error messages:
				case EMessageSeverity.eError:
				case EMessageSeverity.eFatal:
					MessageBarIcon = System.Drawing.SystemIcons.Error.ToBitmap();
					break;

				default:
					MessageBarIcon = System.Drawing.SystemIcons.Information.ToBitmap();
					break;
			}/*switch*/

			// Add it to the message bar:
			if (MessageBar != null)
				MessageBar.AppendMessage(FullMessage, MessageBarIcon);

			// Send it out the notification icon:
			else
			{
				// Check to see if we have to make an icon...
				if (mNotificationIcon == null)
				{
					// Created only when a message arrives before a message bar exists. It then
					// stays visible.
					mNotificationIcon = new System.Windows.Forms.NotifyIcon();
					mNotificationIcon.Icon = System.Drawing.SystemIcons.Information;
					mNotificationIcon.Visible = true;
				}

				// Format it:
				switch (inSeverity)
				{
					case EMessageSeverity.eInformational:
						// 5000 ms is the balloon timeout.
						mNotificationIcon.ShowBalloonTip(5000, "Message", inMessage, System.Windows.Forms.ToolTipIcon.Info);
						break;
					// warning messages:
					case EMessageSeverity.eIncorrectData:
					case EMessageSeverity.eWarning:
						mNotificationIcon.ShowBalloonTip(5000, "Message", inMessage, System.Windows.Forms.ToolTipIcon.Warning);
						break;

					// error and fatal error messages:
					case EMessageSeverity.eError:
					case EMessageSeverity.eFatal:
						mNotificationIcon.ShowBalloonTip(5000, "Message", inMessage, System.Windows.Forms.ToolTipIcon.Error);
						break;
					default:
						mNotificationIcon.ShowBalloonTip(5000, "Message", inMessage, System.Windows.Forms.ToolTipIcon.None);
						break;
				}
			}

			// add it to our buffer:
			lock (sysoutLock)
			{
				gSysoutBuffer[gBufferPosition] = FullMessage;
				// Wraps at 500, so slot 499 is followed by slot 0 and the oldest message is
				// overwritten.
				gBufferPosition = (gBufferPosition + 1) % kNumSysoutLines;
			}

			// Toast the message.
			if (DoFlash && MessageBar != null)
				FlashControl(MessageBar.TextControl);

			// Just return true for now...
			return true;
		}/*DisplayUserMessage*/

		/// <summary>
		/// Display a user message to the used, and ask for an 'OK' (or maybe a Yes/No or the like...)
		/// </summary>
		/// <param name="inSeverity">message severity</param>
		/// <param name="inOptions">display UM options - OK dialog okay/cancel dialog</param>
		/// <param name="inMessage">message to display</param>
		/// <param name="inCaption">window title for user message</param>
		/// <returns>true if user pressed OK; else returns false.</returns>
		public bool DisplayUserMessage(EMessageSeverity inSeverity, EDUMOptions inOptions, string inMessage, string inCaption)
		{
			// First put it on the normal message handler...
			DisplayUserMessage(inSeverity, inMessage);

			// We're going to return true unless otherwise...
			bool UserSaysContinue = true;

			// Just a shortcut...
			System.Windows.Forms.Control MyParent = MF;
			// A main form that is being disposed is not used as the owner; the box is shown
			// without one.
			if (MF != null && MF.Disposing)
				MyParent = null;

			// Display a forwarded message...
			switch (inOptions)
			{
				case EDUMOptions.eConfirmDialog:
					{
						// Construct a message box!
						System.Windows.Forms.MessageBoxButtons MsgBoxButtons = System.Windows.Forms.MessageBoxButtons.OK;
						// Only an OK button, so this case always returns true.
						System.Windows.Forms.MessageBox.Show(MyParent, inMessage, inCaption, MsgBoxButtons);
						break;
					}

				case EDUMOptions.eOKCancelDialog:
					{
						// Construct a message box!
						System.Windows.Forms.MessageBoxButtons MsgBoxButtons = System.Windows.Forms.MessageBoxButtons.OKCancel;
						System.Windows.Forms.DialogResult result = System.Windows.Forms.MessageBox.Show(MyParent, inMessage, inCaption, MsgBoxButtons);
						// Cancel or closing the box gives false.
						UserSaysContinue = (result == System.Windows.Forms.DialogResult.OK);
						break;
					}

				case EDUMOptions.eNone:
					// do nothing else...
					break;

				default:
					System.Diagnostics.Debug.Assert(true, "Bad option for DisplayUserMessage");
					break;
			}/*switch*/

			// Return if the user pressed 'OK'
			return UserSaysContinue;
		}/*DisplayUserMessage*/

		// Flash the background for 2 seconds of the parent control
		//  if here is a message pump and we are the RM thread...
		static public void FlashControl(System.Windows.Forms.Control inControl)
		{
			// Gold is the default flash colour.
			FlashControl(inControl, System.Drawing.Color.Gold);
		}/*FlashControl*/

		/// <summary>
		/// Makes an arbitrary color flash over a control that can only flash 'Gold'
		/// </summary>
		/// <param name="inControl">control do flash (once)</param>
		/// <param name="inFlashColor">flash color</param>
		static public void FlashControl(System.Windows.Forms.Control inControl, System.Drawing.Color inFlashColor)
		{
            // Flash some control for 2 seconds:
			if (MF != null && MF.InvokeRequired)
			{
			    // The marshalled call keeps the requested colour. Invoke blocks until the UI thread
			    // has run it.
			    FlashControlCallback d = new FlashControlCallback(FlashControl);
				// Handle any requests to modify UI elements from the main thread:
				object[] parms = new object[] { inControl, inFlashColor };
				// Marshal the call to the UI thread...
				MF.Invoke(d, parms);

				// Thats it!
			}
			else
			{
                // Check to see if this control isn't already flashing...

                bool ItsAlreadyFlashing = false;
                foreach (FlashControlData FCD in mFlashData)
                {
                    if (FCD.FlashControl == inControl)
                    {
                        // A control that is already flashing only gets its countdown restarted.
                        // Its original and flash colours stay those from the first call.
                        FCD.Ticks = kFlashTime;
                        ItsAlreadyFlashing = true;
                        break;
                    }
                }/*foreach*/


                // Add probes flash data as a control to make sure it stays on and then off...
                if (!ItsAlreadyFlashing)
                {
                    FlashControlData NewFlashControl = new FlashControlData();
                    NewFlashControl.FlashControl = inControl;
                    // The colour at the start of the flash is stored and restored when the
                    // countdown ends.
                    NewFlashControl.OrigColor = inControl.BackColor;
                    NewFlashControl.FlashColor = inFlashColor;
                    NewFlashControl.Ticks = kFlashTime;
                    mFlashData.Add(NewFlashControl);
                }

                // Enable the timer if the flash count goes from 0 to 1
                if (!mFlashTimer.Enabled)
                    mFlashTimer.Start();
			}
		}/*FlashControl*/

        /// <summary>
        /// Since all methods that require delayed UI events require some level of multi-threading, we can
        /// change UI elements on this tick.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        static void mFlashTimer_Tick(object sender, EventArgs e)
        {
            // For each item in the flash list...
            for (int i = 0; i < mFlashData.Count; i++)
            {
                // Decrement flash tick:
                FlashControlData CurrentFCD = mFlashData[i];
                CurrentFCD.Ticks--;
            
                // If we're at or below zero, restore the color and don't include it anymore
                if (CurrentFCD.Ticks <= 0)
                {
                    CurrentFCD.FlashControl.BackColor = CurrentFCD.OrigColor;
                    // Step back after RemoveAt so the next item, now at index i, is not skipped.
                    mFlashData.RemoveAt(i);
                    i--;
                }
                else
                {
                    // Fade it... from orig to flash color - three cos cycles over the flash time:
                    double tBlend = 0.5 + 0.5 * Math.Cos(6.0 * Math.PI * CurrentFCD.Ticks / kFlashTime);
                    // FromArgb with three components gives an opaque colour; any alpha of the
                    // original is dropped.
                    System.Drawing.Color ThisBackgroundColor =
                        System.Drawing.Color.FromArgb(
                         (int)(CurrentFCD.OrigColor.R * tBlend + CurrentFCD.FlashColor.R * (1.0 - tBlend)),
                         (int)(CurrentFCD.OrigColor.G * tBlend + CurrentFCD.FlashColor.G * (1.0 - tBlend)),
                         (int)(CurrentFCD.OrigColor.B * tBlend + CurrentFCD.FlashColor.B * (1.0 - tBlend)));
                    CurrentFCD.FlashControl.BackColor = ThisBackgroundColor;                    
                }/*else*/

                // Extra UI caution...
                CurrentFCD.FlashControl.Refresh();
            }/*foreach*/

            // If we are done, stop the timer
            if (mFlashData.Count == 0)
                mFlashTimer.Stop();            
        }/*mFlashTimer_Tick*/

		// flushes the trace buffer
		public void Flush()
		{
			System.Diagnostics.Trace.WriteLine("Flushing all log buffers");
			// Pushes buffered trace output, including the log file, to disk.
			System.Diagnostics.Trace.Flush();
		}/*Flush*/

		// Message bar member: 
		public MessageBar MessageBar
		{
			get { return mMessageBar; }
			set { mMessageBar = value; }
		}/*MessageBar*/

		// Our Application "End-Shutdown" Event
		private void Application_ApplicationExit(object sender, EventArgs e)
		{
			// Marks the end of the session in the log before the final flush.
			System.Diagnostics.Trace.WriteLine("EW4 application exiting");
			System.Diagnostics.Trace.Flush();
		}/*Application_ApplicationExit*/
	}
}
