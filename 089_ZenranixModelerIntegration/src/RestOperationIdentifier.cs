/*
 * Identifies a REST operation by name within its parent consumed REST service. FromString rebuilds
 * an identifier from storage text using the module and consumed REST service identifier types, and
 * resolution searches the parent service's Operations list.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.Integration
{
	public class RestOperationIdentifier : IdentifierWithParent<RestOperationIdentifier, RestOperation, ConsumedRestService>
	{
		public RestOperationIdentifier(Identifier<ConsumedRestService> parentId, string name) : base(parentId, name)
		{
		}

		[FromStorage]
		public static RestOperationIdentifier FromString(string text)
		{
			return FromString<RestOperationIdentifier>(text, typeof(ModuleIdentifier), typeof(ConsumedRestServiceIdentifier));
		}

		/// <inheritdoc />
		protected override IEnumerable<RestOperation> GetObjectsInSameScope(ConsumedRestService parent)
		{
			return parent.Operations;
		}
	}
}
