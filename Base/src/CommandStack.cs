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
            ThreadStartData data = new ThreadStartData(inCmd, busy);
            thread.Start(data);
            // Blocks the calling thread until the worker closes this dialog.
            busy.ShowDialog();
            // As with PushAndDo, a Do() that throws reaches the caller and is not recorded.
            if (data.Error != null)
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(data.Error).Throw();
        }

        /// <summary>
        /// Runs on the new thread: the command is done and recorded there, and the dialog is closed
        /// last, which ends the ShowDialog call, also when Do() throws.
        /// </summary>
        private void BackgroundPushAndDoWorker(Object data)
        {
            try
            {
                (data as ThreadStartData).Cmd.Do();
                Push((data as ThreadStartData).Cmd);
            }
            catch (Exception ex)
            {
                (data as ThreadStartData).Error = ex;
            }
            finally
            {
                ((data as ThreadStartData).Dialog as BusyDialog).ThreadSafeClose();
            }
        }

        /// <summary>
        /// Bundles command and dialog because ParameterizedThreadStart passes a single object to
        /// the worker.
        /// </summary>
        private class ThreadStartData
        {
            public CmdBase Cmd = null;
            public Form Dialog = null;
            public Exception Error = null;

            public ThreadStartData(CmdBase inCmd, Form inDialog)
            {
                Cmd = inCmd;
                Dialog = inDialog;
            }
        }
    }
}
