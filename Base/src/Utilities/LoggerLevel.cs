/*
 * Logging levels as bit flags that combine, with None zero.
 */
using System;

namespace Utilities
{
    [Flags]
    public enum LoggerLevel
    {
        None = 0,
        EnterExit = 1,
        Error = 2,
        Info = 4,
        Detailed = 8,
        Exception = 16,
        /// <summary>
        /// 17 is Exception (16) plus EnterExit (1).
        /// </summary>
        Assert = 17
    }
}
