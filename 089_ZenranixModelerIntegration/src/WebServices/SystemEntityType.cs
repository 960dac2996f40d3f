/*
 * Whether an entity is, or derives from, a file document or an image.
 */
namespace Zenranix.Modeler.Integration.WebServices
{
    public enum SystemEntityType
    {
		None,

		FileDocument,
		DerivedFromFileDocument,

		Image,
		DerivedFromImage
    }
}
