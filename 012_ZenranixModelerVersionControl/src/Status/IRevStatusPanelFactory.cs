/*
 * Creates a status panel wired to a required, non-null event listener.
 */
using JetBrains.Annotations;
using Zenranix.Common;

namespace Zenranix.Modeler.VersionControl.Status
{
	public interface IRevStatusPanelFactory
	{
		RevStatusPanel Create(
			[NotNull] IRevStatusPanelEventListener eventListener
		);
	}
}
