/*
 * Stores a request header or body as a string template, which is checked, renamed and scanned for
 * variables directly. Post-processing and go-to menu registration do nothing here.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.Tasks;
using Zenranix.Modeler.Integration.WebServices;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.Integration.MicroflowActions
{
	// Request header or body assembled from a template
	[ModelClass("Microflows", "CustomRequestHandling")]
	public class CustomRequestHandling : RequestHandling, ITemplateContainer, IDocumentObject, Zenranix.Modeler.Utility.IUndoManagerProvider, IStorageObject, Zenranix.Modeler.Common.IHelpPageNameProvider, Zenranix.Modeler.Projects.IHasContext
	{
		[ModelProperty("Template")]
		public StringTemplate Template { get; internal set; }

        /// <summary>
        /// Forwards the containing action's scope variables, so the template resolves the same
        /// variables as the action.
        /// </summary>
        public IList<Variable> ScopeVariables
        {
            get { return Container.ScopeVariables; }
        }

        public CustomRequestHandling(CallWebServiceAction container)
			: base(container)
		{
			this.Template = new StringTemplate(this);
		}

        public override void PostProcess(bool isHeader)
		{
		}

		public override void Check(Problems problems, OperationInfo operation, bool isHeader)
		{
			// The operation and the header flag are ignored; only the template itself is
			// validated.
			this.Template.Check(problems);
		}

		public override void RenameVariable(string oldName, string newName)
		{
			this.Template.RenameVariable(oldName, newName);
		}

		public override void CollectVariableUsages(System.Collections.Generic.List<string> usages)
		{
			usages.AddRange(this.Template.GetUsedVariables());
		}

		public override void RegisterGoToContextMenuItems(TaskRegistry registry, string headerOrBody)
		{
		}
	}
}
