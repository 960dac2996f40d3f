/*
 * Identifies a REST parameter by its consumed service plus a name, and parses stored text through
 * the module and consumed-service identifier types.
 */
using Zenranix.Common.Util;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using System.Collections.Generic;

namespace Zenranix.Modeler.Integration
{
	public class RestParameterIdentifier : IdentifierWithParent<RestParameterIdentifier, RestParameter, ConsumedRestService>
	{
		public RestParameterIdentifier(Identifier<ConsumedRestService> parentId, string name) : base(parentId, name)
		{
		}

		[FromStorage]
		public new static RestParameterIdentifier FromString(string text)
		{
			return FromString<RestParameterIdentifier>(text, typeof(ModuleIdentifier), typeof(ConsumedRestServiceIdentifier));
		}

		/// <summary>
		/// Only the service's base URL parameter counts as a sibling in the same scope; when it is
		/// null nothing is yielded.
		/// </summary>
		protected override IEnumerable<RestParameter> GetObjectsInSameScope(ConsumedRestService parent) {
			if (parent.BaseUrlParameter != null) {
				yield return parent.BaseUrlParameter;
			}
		}
	}
}
