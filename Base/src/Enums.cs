/*
 * Enumerations for bar plot styles, dialog options, multimedia file types and message severity,
 * each numbered from zero in declared order.
 */
using System.ComponentModel;

namespace Base
{
    public enum EBarPlotStyle
    {
        GradientNoLabel,
        GradientLabel,
        FlatNoLabel,
        FlatLabel
    }

    public enum EDUMOptions
    {
        eNone,
        eConfirmDialog,
        eOKCancelDialog
    }

    /// <summary>
    /// A TypeConverter attribute makes designers and property grids convert this enum through
    /// EnumDescriptionOrColor instead of the default converter.
    /// </summary>
    [TypeConverter(typeof(EnumDescriptionOrColor))]
    public enum EMMFileType
    {
        [Description("High performance file format")]
        eHPFFormat,
        [Description("WAV format")]
        eWAVe,
        [Description("MPG format")]
        eMPG,
        [Description("AVI format")]
        eAVI
    }

    /// <summary>
    /// Severity rises from 0 to 4 down the list, so numeric comparisons follow this order.
    /// </summary>
    public enum EMessageSeverity
    {
        eInformational,
        eIncorrectData,
        eWarning,
        eError,
        eFatal
    }
}
