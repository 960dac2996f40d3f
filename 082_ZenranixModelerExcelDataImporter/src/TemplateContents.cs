/*
 * An abstract content object owned by a Template. Subclasses must supply the mapping sources that
 * Template.MappingSources forwards.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Integration;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.ExcelDataImporter.Model
{
	[ModelClass("ExcelDataImporter", "TemplateContents", SdkName = "ExcelDataImporter$TemplateContents")]
	public abstract class TemplateContents : DocumentObject<Template>
	{
		public abstract IEnumerable<IMappingSource> MappingSources { get; }

		protected TemplateContents(Template container)
			: base(container)
		{
		}
	}
}
