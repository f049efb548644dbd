namespace Base
{
	// Basic skeleton -- does nothing useful
	public class SequencerBase 
	{
		// c-tor
		public SequencerBase()
		{}

		/// <summary>
		/// Phase one init -- called right after all snapins have loaded
		/// </summary>
		public virtual void InitPhase1()
		{ }

		/// <summary>
		/// Phase two init -- called right after all sequences have been loaded
		/// </summary>
		public virtual void InitPhase2()
		{}

		/// <summary>
		/// Phase three init -- called right before database access starts up.
		/// </summary>
		public virtual void InitPhase3()
		{}
	}/*SequencerBase*/

}
