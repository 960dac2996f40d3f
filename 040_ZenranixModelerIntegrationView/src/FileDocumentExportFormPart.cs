using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration.View
{
	/// <summary>
	/// Output part for an export into a file document: the target is an existing variable of the
	/// enclosing flow whose type can be used as a System.FileDocument.
	/// </summary>
	internal class FileDocumentExportFormPart : IFormPart
	{
		private readonly FileDocumentExport export;

		public FileDocumentExportFormPart(FileDocumentExport export)
		{
			this.export = export;
		}

		public void CollectControls(IGroup grp)
		{
			var activity = (MicroflowObject)export.Container.Container;
			var fileDocumentType = DataType.Object(SystemModule.FileDocumentId);
			var choices = activity.ScopeVariables.Where(v => v.DataType.CanBeUsedAs(export, fileDocumentType));
			grp.AddComboBox("File document", choices, (Variable v) => v.DisplayMember)
				.Get(() => activity.FindScopeVariable(export.TargetDocumentVariableName))
				.Set(v => export.TargetDocumentVariableName = v == null ? FileDocumentExport.DEFAULT_TARGET_DOCUMENT_VARIABLE_NAME : v.Name);
		}

		public bool BeforeCommit()
		{
			return true;
		}
	}
}
