using System;

namespace Base
{
    /// <summary>
    /// Singleton for storing/accessing application preferences
    /// </summary>
    public class AppPrefs
    {
        private AppPrefsUI      mPrefs;

        public AppPrefs()
        {
            // Each instance starts with its own preferences object.
            mPrefs = new AppPrefsUI();
        }

        #region Nested singleton
        /// <summary>
        /// Lazy, thread-safe singleton via a nested class
        /// </summary>
        private class Nested
        {
            internal static readonly AppPrefs instance = new AppPrefs();
        }

        public static AppPrefs Get()
        {
            return Nested.instance;
        }

        #endregion

        #region Public Properties
        public AppPrefsUI Prefs
        {
            get { return mPrefs; }
            // Assigning replaces the preferences seen by every later caller of Get(); references
            // already taken keep the old object.
            set { mPrefs = value; }
        }
        #endregion
    }
}
