using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Threading;

namespace Base
{
    /// <summary>
    /// Singleton for storing we keep track of commands executed so we may implement undo later
    /// </summary>
    public class CommandStack : Stack<CmdBase>
    {
        /// <summary>
        /// Lazy, thread-safe singleton via a nested class
        /// </summary>
        private class Nested
        {
            internal static readonly CommandStack instance = new CommandStack();
        }

        /// <summary>
        /// Accessor for the singleton
        /// </summary>
        /// <returns></returns>
        public static CommandStack Get()
        {
            return Nested.instance;
        }

        /// <summary>
        /// Instead of adding commands directly, etc., just use this method which simulaneously
        /// calls Do() on a command and add it to the command stack
        /// </summary>
        /// <param name="inCmd"></param>
        public void PushAndDo(CmdBase inCmd)
        {
            // Do() runs before Push, so a command whose Do() throws is never recorded.
            inCmd.Do();
            Push(inCmd);
        }

        /// <summary>
        /// Put the Do() call and Push in a background thread and show wait dialog
        /// </summary>
        /// <param name="inCmd"></param>
        public void BackgroundPushAndDo(CmdBase inCmd)
        {
            Form busy = new BusyDialog();
            Thread thread = new System.Threading.Thread(
                new ParameterizedThreadStart(BackgroundPushAndDoWorker));
            thread.Start(new ThreadStartData(inCmd, busy));
            // Blocks the calling thread until the worker closes this dialog.
            busy.ShowDialog();
        }

        /// <summary>
        /// Runs on the new thread: the command is done and recorded there, and the dialog is closed
        /// last, which ends the ShowDialog call.
        /// </summary>
        private void BackgroundPushAndDoWorker(Object data)
        {
            (data as ThreadStartData).Cmd.Do();
            Push((data as ThreadStartData).Cmd);
            ((data as ThreadStartData).Dialog as BusyDialog).ThreadSafeClose();
        }

        /// <summary>
        /// Bundles command and dialog because ParameterizedThreadStart passes a single object to
        /// the worker.
        /// </summary>
        private class ThreadStartData
        {
            public CmdBase Cmd = null;
            public Form Dialog = null;

            public ThreadStartData(CmdBase inCmd, Form inDialog)
            {
                Cmd = inCmd;
                Dialog = inDialog;
            }
        }
    }
}
