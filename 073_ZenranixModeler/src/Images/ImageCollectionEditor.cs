/*
 * Tabbed editor for an image collection whose content is an ImageCollectionControl built from the
 * same collection plus the injected file system and updater factory.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.UIFramework;

namespace Zenranix.Modeler.Images
{
	class ImageCollectionEditor : UIFrameworkTabbedEditorControl
	{
		public ImageCollectionEditor(MxImageCollection imageCollection, IUpdaterFactory updaterFactory, IFileSystem fileSystem)
			: base(imageCollection)
		{
			var imageCollectionControl = new ImageCollectionControl(fileSystem, updaterFactory, imageCollection);
			Init(imageCollectionControl);
		}
	}
}
