/*
 * Describes the Constant document type to the modeler: its name, icons, sort weight and category,
 * how a new constant is created after asking for a name, how its identifier is formed, and which
 * modal editor and find-result columns it uses.
 */
using System.Drawing;
using System.Windows.Forms;
using Eto.Drawing;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.Editors;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Constants
{
	[System.Diagnostics.CodeAnalysis.SuppressMessage("ReSharper", "StringLiteralTypo")]
	[Service]
	public class ConstantDocumentType : NamedDocumentTypeWithInterface<Constant, IConstant>
	{
		public override string Name => "Constant";

		public override System.Drawing.Image Icon => Icons.Constant;

		public override Eto.Drawing.Image EtoIcon => EtoIcons.Constant;

		public override float Weight => 7;

		public override INamedDocumentCategory Category => DocumentTypeRegistry.ResourcesCategory;

		/// <summary>
		/// When AskUserForName yields an empty Option, Select passes it on empty and no Constant is
		/// constructed.
		/// </summary>
		protected override Option<Constant> CreateDocument(IFolder container, string suggestedName)
		{
			var name = AskUserForName(container, suggestedName);

			return name.Select(n => new Constant(container, n));
		}

		/// <summary>
		/// Constant.Identifier calls this and casts the result, so the returned object has to stay
		/// a ConstantIdentifier.
		/// </summary>
		public override Identifier CreateIdentifier(IModule module, string name)
		{
			return new ConstantIdentifier(module.Identifier, name);
		}

		public override bool EditNewDocument => true;

		protected override Control CreateEditor(Constant constant)
		{
			return new ModalPropertiesEditorControl(constant, new ConstantForm(constant));
		}

		/// <summary>
		/// The two columns come after the base columns and show the type's ToString text and the
		/// raw default value string.
		/// </summary>
		protected override void CollectFindDocumentColumns(FindDocumentColumnCollector<Constant> collector)
		{
			base.CollectFindDocumentColumns(collector);

			collector.Column(
					"Data type",
					c => c.DataType.ToString())
				.Column(
					"Default value",
					c => c.DefaultValue);
		}

		public override bool HasModalEditor => true;
	}
}
