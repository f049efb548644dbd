/*
 * Serializable structs holding saved custom zoom levels and toolbar visibility and position.
 */
using System;
using System.Drawing;

namespace Base
{
    [Serializable]
    public struct CustomZoomSettings
    {
        public double YZoomFactor;
        public double TimeZoomSeconds;
        public string Name;
    }

    /// <summary>
    /// Its default value is hidden at the origin point.
    /// </summary>
    [Serializable]
    public struct ToolStripSettings
    {
        public bool Visible;
        public Point Location;
    }
}
