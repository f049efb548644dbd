/*
 * Collects callbacks that report low battery, low signal or a failed self-check, and checks them
 * on a timer through one shared instance. Each static Warn method adds its callback under a lock
 * and starts the ten-second timer if it is stopped. When the timer fires, the handler stops it,
 * takes the three lists and runs the callbacks, showing at most one message per kind. If any
 * message was shown and audible warnings are on, it then plays one sound. A callback must be
 * registered again to be checked on a later pass.
 */
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.Devices;
using System.Collections.Generic;

namespace Base
{
    public class ErrorConditionWarning
    {
        /// <summary>
        /// Returns true when the watched condition holds and a warning should be shown.
        /// </summary>
        public delegate bool WarnCallback();

        /// <summary>
        /// Sets the flag without taking the lock. The next timer pass reads it, and it affects only
        /// the sound, not the messages.
        /// </summary>
        public static void SetAudibleWarnings( bool audibleWarnings )
        {
            Nested.instance.mAudibleWarnings = audibleWarnings;
        }

        /// <summary>
        /// Only a stopped timer is started, so repeated calls do not push the pass back. The first
        /// registration sets when the next pass runs.
        /// </summary>
        public static void WarnLowBattery( WarnCallback callback )
        {
            lock( ErrorConditionWarning.Nested.instance )
            {
                ErrorConditionWarning.Nested.instance.mLowBattCallbacks.Add( callback );

                if( !ErrorConditionWarning.Nested.instance.mTimer.Enabled )
                    ErrorConditionWarning.Nested.instance.mTimer.Start();
            }
        }

        public static void WarnLowSignal( WarnCallback callback )
        {
            lock( ErrorConditionWarning.Nested.instance )
            {
                ErrorConditionWarning.Nested.instance.mLowSignalCallbacks.Add( callback );

                if( !ErrorConditionWarning.Nested.instance.mTimer.Enabled )
                    ErrorConditionWarning.Nested.instance.mTimer.Start();
            }
        }

        public static void WarnSelfCheck( WarnCallback callback )
        {
            lock( ErrorConditionWarning.Nested.instance )
            {
                ErrorConditionWarning.Nested.instance.mSensorSelfCheckCallbacks.Add( callback );

                if( !ErrorConditionWarning.Nested.instance.mTimer.Enabled )
                    ErrorConditionWarning.Nested.instance.mTimer.Start();
            }
        }

        /// <summary>
        /// The empty static constructor keeps the instance from being created before Nested is
        /// first touched. As a result, the registry read and player setup happen on the first call
        /// to a static method.
        /// </summary>
        class Nested
        {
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
            Microsoft.Win32.RegistryKey soundKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey( @"AppEvents\Schemes\Apps\.Default\LowBatteryAlarm\.Current" );
            // The sound file name is the default value of the current user's low battery alarm
            // sound-scheme key, or null when that key does not exist.
            mSoundFileName = soundKey != null ? (string) soundKey.GetValue( "" ) : null;
            mPlayer = new Audio();

            mLowBattCallbacks = new List<WarnCallback>();
            mLowSignalCallbacks = new List<WarnCallback>();
            mSensorSelfCheckCallbacks = new List<WarnCallback>();

            mTimer = new System.Timers.Timer();
            mTimer.Elapsed += new System.Timers.ElapsedEventHandler( mTimer_Elapsed );
            // The interval is 10000 ms, so a queued callback waits about ten seconds before it is
            // checked. The timer is only created here and starts on the first Warn call.
            mTimer.Interval = 10000;
        }

        private void mTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            // Any of the three kinds can set this, so one sound plays per pass however many
            // messages were shown.
            bool warnedOnce = false;
            List<WarnCallback> lowBattCallbacks, lowSignalCallbacks, sensorSelfCheckCallbacks;

            // The lists are taken whole under the lock that the Warn methods hold, so a callback
            // queued while these are checked waits for the next pass. Stopping here turns the
            // auto-resetting timer into a single shot, and the next Warn call starts it again.
            lock( this )
            {
                mTimer.Stop();
                lowBattCallbacks = mLowBattCallbacks;
                mLowBattCallbacks = new List<WarnCallback>();
                lowSignalCallbacks = mLowSignalCallbacks;
                mLowSignalCallbacks = new List<WarnCallback>();
                sensorSelfCheckCallbacks = mSensorSelfCheckCallbacks;
                mSensorSelfCheckCallbacks = new List<WarnCallback>();
            }

            foreach (var cb in lowBattCallbacks)
            {
                // The first callback that returns true ends the loop, and later callbacks in the
                // list are never invoked. Each registration is checked only once.
                if (cb())
                {
                    Sysout.Get().DisplayUserMessage(EMessageSeverity.eWarning, "Trigno Sensor has low battery");
                    warnedOnce = true;
                    break;
                }
            }

            foreach (var cb in lowSignalCallbacks)
            {
                if (cb())
                {
                    Sysout.Get().DisplayUserMessage(EMessageSeverity.eWarning, "Trigno Sensor may be out of range");
                    warnedOnce = true;
                    break;
                }
            }

            foreach( var cb in sensorSelfCheckCallbacks )
            {
                if( cb() )
                {
                    Sysout.Get().DisplayUserMessage( EMessageSeverity.eWarning, "Trigno Sensor failed self-check.  Discontinue use and contact Evrelix." );
                    warnedOnce = true;
                    break;
                }
            }

            // If Play throws any exception, the system beep sound plays instead.
            if ( mAudibleWarnings && warnedOnce )
            {
                try
                {
                    mPlayer.Play( mSoundFileName, AudioPlayMode.Background );
                }
                catch
                {
                    System.Media.SystemSounds.Beep.Play();
                }
            }
        }
    }
}
