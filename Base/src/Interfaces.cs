/*
 * Contracts for snap-ins, sequencer-owned objects and blocks whose parameters can be serialized
 * and edited in a hosted panel.
 */
using System;
using System.Windows.Forms;
using Utilities;

namespace Base
{
    public interface IEMGSnapIn
    {
        SnapInDescription Description { get; }
    }

    /// <summary>
    /// The sequencer is passed only to the first of the three initialization phases.
    /// </summary>
    public interface IOwnedBySequencer
    {
        void InitPhase1(SequencerBase inSeq);
        void InitPhase2();
        void InitPhase3();
    }

    /// <summary>
    /// Parameters round-trip as byte arrays, and two streams are compared through
    /// ParameterStreamsEqual.
    /// </summary>
    public interface IParameterizedBlock
    {
        byte[] SerializeParameters();
        void DeserializeParameters(byte[] inFromThisStream);
        ObjectList GetParameters();
        void SetParameters(object inTopObj);
        bool ParameterStreamsEqual(byte[] inA, byte[] inB);
        void UpdateUIFromParameters();
        bool CanDisplayParameters();
        void DisplayParametersUI(IParameterizedBlockUIHost inHost);
        void DoneDisplayParameters();
        int TemplateID { get; set; }
    }

    /// <summary>
    /// The host supplies the panel a parameter UI is placed in and is told through SetDirty when
    /// values change.
    /// </summary>
    public interface IParameterizedBlockUIHost
    {
        Panel HostPanel { get; }
        void SetDirty();
    }

    public delegate void ParamChangedEventHandler(object sender, EventArgs e);
}
