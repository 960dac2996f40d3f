using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;

namespace Zenranix.Modeler.Integration
{
	/// <summary>
	/// How an entity relates to the system file document and image entities.
	/// </summary>
	public enum SystemEntityType
	{
		None,
		FileDocument,
		DerivedFromFileDocument,
		Image,
		DerivedFromImage
	}
}
