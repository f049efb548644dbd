/*
 * Holds a test description configuration, a pipeline configuration and calibration items in public
 * fields, with an empty constructor, so they travel as one object.
 */
using System.Data.SqlServerCe;

namespace Base {
    public class TestConfigurationExport {
        public DBTestDescriptionConfig TestDescriptionConfig;
        public DBPipelineConfiguration PipelineConfig;
        public SerializableList<DBCalibrationItem> Calibrations;
        public TestConfigurationExport() { }
    }
}
