/*
 * Classifies a data type against the system Image and FileDocument entities, testing exact matches
 * first and then types usable as either one.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Integration.WebServices;
using Zenranix.Modeler.Projects;

namespace Zenranix.Modeler.Integration
{
	public static class SystemEntityTypeUtil
	{
		public static SystemEntityType ToSystemEntityType(this DataType dataType, IHasContext context)
		{
			// The derived checks resolve generalizations in the given context.
			if (dataType.Equals(DataType.Object(SystemModule.ImageId)))
			{
				return SystemEntityType.Image;
			}

			if (dataType.Equals(DataType.Object(SystemModule.FileDocumentId)))
			{
				return SystemEntityType.FileDocument;
			}

			// Image is tested before FileDocument, so a type usable as both is classified as
			// DerivedFromImage.
			if (dataType.CanBeUsedAs(context, DataType.Object(SystemModule.ImageId)))
			{
				return SystemEntityType.DerivedFromImage;
			}

			if (dataType.CanBeUsedAs(context, DataType.Object(SystemModule.FileDocumentId)))
			{
				return SystemEntityType.DerivedFromFileDocument;
			}

			return SystemEntityType.None;
		}
	}
}
