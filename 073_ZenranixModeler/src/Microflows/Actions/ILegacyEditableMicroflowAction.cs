/*
 * Obsolete editing hook with one Edit method; the attribute names its replacement.
 */
using System;

namespace Zenranix.Modeler.Microflows.Actions
{
	[Obsolete("Implement IDocumentObjectViewProvider for this activity instead")]
	public interface ILegacyEditableMicroflowAction
	{
		void Edit();
	}
}
