/*
 * Registers the named document form for image collections; its single constructor parameter, the
 * document, is what FormRegistry matches and fills.
 */
using Zenranix.Modeler.Core.View.Documents;
using Zenranix.Modeler.Core.View.FormRegistry;
using Zenranix.Modeler.Images;

namespace Zenranix.Modeler.Core.View.Images
{
	[Form(typeof(MxImageCollection))]
	public class MxImageCollectionForm : NamedDocumentForm<MxImageCollection>
	{
		public MxImageCollectionForm(MxImageCollection document) : base(document)
		{
		}
	}
}
