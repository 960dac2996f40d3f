/*
 * Shared document type for microflow-like documents. It opens a non-modal editor made by the
 * registered editor factory. It also adds parameter and return-type columns to find results.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.DIContainer;

namespace Zenranix.Modeler.Microflows
{
	public abstract class MicroflowBaseDocumentType<T> : NamedDocumentTypeWithView<T>
		where T : MicroflowBase
	{
		protected override Control CreateEditor(T microflow)
		{
			// The factory is resolved from the service locator on every call, not cached.
			return ServiceLocator.Resolve<IMicroflowEditorFactory>().Create(microflow);
		}

		public override bool HasModalEditor
		{
			get { return false; }
		}

		public override string Namespace
		{
			get { return "Action"; }
		}

		protected override void CollectFindDocumentColumns(FindDocumentColumnCollector<T> collector)
		{
			base.CollectFindDocumentColumns(collector);
			// Each parameter is shown as "name (type)" and the entries are joined with commas. A
			// microflow with no parameters gives an empty listing.
			collector.Column("Parameters", m => m.GetParameters().Select(p => string.Format("{0} ({1})", p.Name, p.Type)).CommaSeparated());
			collector.Column("Return type", m => m.ReturnType.ToString());
		}
	}
}
