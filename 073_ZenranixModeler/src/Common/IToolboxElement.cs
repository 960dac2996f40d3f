/*
 * Gives a toolbox element a localizable caption.
 */
using Zenranix.Modeler.Internationalization;

#nullable enable

namespace Zenranix.Modeler.Common
{
	public interface IToolboxElement
	{
		LocalizableString Caption { get; }
	}
}
