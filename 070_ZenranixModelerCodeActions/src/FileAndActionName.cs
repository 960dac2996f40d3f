/*
 * Pairs a code file with an action name in two public fields.
 */
namespace Zenranix.Modeler.CodeActions
{
	public struct FileAndActionName<TFile>
		where TFile : CodeFile
	{
		public TFile File;

		public string ActionName;
	}
}
