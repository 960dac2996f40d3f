using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ProjectHandling
{
	/// <summary>
	/// Makes a new upload dialog on every call.
	/// </summary>
	[Service]
	internal class UploadProjectFormFactory : IUploadProjectFormFactory
	{
		public UploadProjectForm Create(string suggestedProjectName)
		{
			return new UploadProjectForm(suggestedProjectName);
		}
	}
}
