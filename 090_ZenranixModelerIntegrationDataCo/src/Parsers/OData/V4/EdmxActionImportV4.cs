/*
 * Wraps an EDM action import. The name comes from the import, but the parameters, the return type
 * and the documentation all come from the underlying action.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Integration.DataContract.Schema;
using Microsoft.OData.Edm;

namespace Zenranix.Modeler.Integration.DataContract.Parsers.OData.V4
{
	internal class EdmxActionImportV4 : EdmxElementV4, IEdmxActionImport
	{
		[NotNull]
		private readonly IEdmActionImport actionImport;

		public EdmxActionImportV4([NotNull] IEdmModel model, [NotNull] IEdmActionImport actionImport) : base(model)
			=> this.actionImport = actionImport;

		public string Name => actionImport.Name;

		/// <summary>
		/// Each enumeration creates new parameter wrappers.
		/// </summary>
		public IEnumerable<IEdmxOperationParameter> Parameters => actionImport.Action.Parameters.Select(p => new EdmxOperationParameterV4(model, p));

		/// <summary>
		/// Null when the action declares no return type.
		/// </summary>
		public IEdmxTypeReference ReturnType => actionImport.Action.ReturnType != null ? EdmxTypeReferenceV4.Create(model, actionImport.Action.ReturnType) : null;

		[CanBeNull]
		public ElementDocumentation Documentation => GetDocumentation(actionImport.Action);
	}
}
