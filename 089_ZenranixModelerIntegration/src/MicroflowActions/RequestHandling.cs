/*
 * Declares the operations a request header or body handling implements for its web service call:
 * post-processing, validation against the operation, variable renaming, usage collection and go-to
 * menu registration. This lets the call treat each handling variant alike.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.Tasks;
using Zenranix.Modeler.Integration.WebServices;
using Zenranix.Modeler.Storage;
using System.Collections.Generic;

namespace Zenranix.Modeler.Integration.MicroflowActions
{
	[ModelClass("Microflows", "RequestHandling")]
    public abstract class RequestHandling : DocumentObject<CallWebServiceAction>
	{
        protected RequestHandling(CallWebServiceAction container) : base(container)
        {
        }

        /// <summary>
        /// isHeader tells the handling whether it builds the SOAP header or the body.
        /// </summary>
        public abstract void PostProcess(bool isHeader);

		public abstract void Check(Problems problems, OperationInfo operation, bool isHeader);

		public abstract void RenameVariable(string oldName, string newName);

		public abstract void CollectVariableUsages(List<string> usages);

		public abstract void RegisterGoToContextMenuItems(TaskRegistry registry, string headerOrBody);
	}
}
