/*
 * Dialog contract reporting the chosen service source and its id, path or URL.
 */
using Zenranix.Modeler.UIFramework;

namespace Zenranix.Modeler.Integration.View
{
	public interface ISelectAppServiceForm : IFormSpec
	{
		AppServiceSource AppServiceSource { get; }

		string SelectedAppServiceId { get; }

		string FilePath { get; }

		string AppUrl { get; }
	}
}
