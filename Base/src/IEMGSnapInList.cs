/*
 * A plain list of IEMGSnapIn objects with no added behavior.
 */
using System.Collections.Generic;

namespace Base
{
	public class IEMGSnapInList : List<IEMGSnapIn>
	{
		public IEMGSnapInList() : base()
		{
		}

	}/*IEMGSnapInList*/
}
