/*
 * Two serializable dictionary types nest sensor settings: an outer map from string keys to inner
 * maps from string keys to arbitrary objects.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Base
{
    // Serializable Per-Sensor dictionary (ex. Gain, Offset, etc. )
    [Serializable]
    public class PerSensorSettingsDictionary : Dictionary<string, Object>
    {
        public PerSensorSettingsDictionary() : base() { }
        /// <summary>
        /// Runtime serialization calls this constructor to rebuild the entries through the base
        /// Dictionary constructor.
        /// </summary>
        public PerSensorSettingsDictionary(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }/*PerSensorSettingsDictionary*/

    // Serializable sensor dictionary
    [Serializable]
    public class SensorSettingsDictionary : Dictionary<string, PerSensorSettingsDictionary>
    {
        public SensorSettingsDictionary() : base() { }
        public SensorSettingsDictionary(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }/*SensorSettingsDictionary*/
}
