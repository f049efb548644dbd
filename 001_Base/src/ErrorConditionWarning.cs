using Microsoft.VisualBasic;
using Microsoft.VisualBasic.Devices;
using System.Collections.Generic;

namespace Base
{
    /// <summary>
    /// Each Warn method queues a one-shot check and starts a 10 second timer. When the timer fires,
    /// each category shows at most one message.
    /// </summary>
    public class ErrorConditionWarning
    {
        public delegate bool WarnCallback();

        public static void SetAudibleWarnings( bool audibleWarnings )
        {
            Nested.instance.mAudibleWarnings = audibleWarnings;
        }

        public static void WarnLowBattery( WarnCallback callback )
        {
            ErrorConditionWarning.Nested.instance.mLowBattCallbacks.Add( callback );

            if( !ErrorConditionWarning.Nested.instance.mTimer.Enabled )
                ErrorConditionWarning.Nested.instance.mTimer.Start();
        }

        public static void WarnLowSignal( WarnCallback callback )
        {
            ErrorConditionWarning.Nested.instance.mLowSignalCallbacks.Add( callback );

            if( !ErrorConditionWarning.Nested.instance.mTimer.Enabled )
                ErrorConditionWarning.Nested.instance.mTimer.Start();
        }

        public static void WarnSelfCheck( WarnCallback callback )
        {
            ErrorConditionWarning.Nested.instance.mSensorSelfCheckCallbacks.Add( callback );

            if( !ErrorConditionWarning.Nested.instance.mTimer.Enabled )
                ErrorConditionWarning.Nested.instance.mTimer.Start();
        }

        class Nested
        {
            /// <summary>
            /// The explicit static constructor delays creating the instance until Nested is first
            /// used.
            /// </summary>
            static Nested() { }
            internal static readonly ErrorConditionWarning instance = new ErrorConditionWarning();
        }

        private Audio mPlayer;
        private string mSoundFileName;
        private bool mAudibleWarnings = true;

        List<WarnCallback> mLowBattCallbacks;
        List<WarnCallback> mLowSignalCallbacks;
        List<WarnCallback> mSensorSelfCheckCallbacks;

        System.Timers.Timer mTimer;

        public ErrorConditionWarning()
        {
            // The sound file comes from the default value of this key for the current user. It is
            // null when the key is missing.
            Microsoft.Win32.RegistryKey soundKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey( @"AppEvents\Schemes\Apps\.Default\LowBatteryAlarm\.Current" );
            mSoundFileName = soundKey != null ? (string) soundKey.GetValue( "" ) : null;
            mPlayer = new Audio();

            mLowBattCallbacks = new List<WarnCallback>();
            mLowSignalCallbacks = new List<WarnCallback>();
            mSensorSelfCheckCallbacks = new List<WarnCallback>();

            mTimer = new System.Timers.Timer();
            mTimer.Elapsed += new System.Timers.ElapsedEventHandler( mTimer_Elapsed );
            mTimer.Interval = 10000;
        }

        private void mTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            bool warnedOnce = false;

            foreach (var cb in mLowBattCallbacks)
            {
                // The first callback that returns true ends the loop, and later callbacks in the
                // list are never invoked. The list is cleared either way, so each registration is
                // checked only once.
                if (cb())
                {
                    Sysout.Get().DisplayUserMessage(EMessageSeverity.eWarning, "Trigno Sensor has low battery");
                    warnedOnce = true;
                    break;
                }
            }

            mLowBattCallbacks.Clear();

            foreach (var cb in mLowSignalCallbacks)
            {
                if (cb())
                {
                    Sysout.Get().DisplayUserMessage(EMessageSeverity.eWarning, "Trigno Sensor may be out of range");
                    warnedOnce = true;
                    break;
                }
            }

            mLowSignalCallbacks.Clear();

            foreach( var cb in mSensorSelfCheckCallbacks )
            {
                if( cb() )
                {
                    Sysout.Get().DisplayUserMessage( EMessageSeverity.eWarning, "Trigno Sensor failed self-check.  Discontinue use and contact Evrelix." );
                    warnedOnce = true;
                    break;
                }
            }

            mSensorSelfCheckCallbacks.Clear();

            // Only one sound plays per pass, however many categories warned.
            if ( mAudibleWarnings && warnedOnce )
            {
                try
                {
                    mPlayer.Play( mSoundFileName, AudioPlayMode.Background );
                }
                catch
                {
                    // Any failure to play the registered file falls back to the system beep.
                    System.Media.SystemSounds.Beep.Play();
                }
            }

            // Stopping here turns the auto-resetting timer into a single shot, and the next Warn
            // call starts it again.
            mTimer.Stop();
        }
    }
}
