namespace Zenranix.Modeler.WebUI.RuntimeOperationSchemas
{
	using System;
	using System.Collections.Generic;
	using System.Text.Json.Serialization;
	using System.Text.Json;
	using Zenranix.Common;
	using Zenranix.Modeler.Common;
	using Zenranix.Modeler.Core;
	using Zenranix.Modeler.Texts;
	using Zenranix.Modeler.Undo;
	using Zenranix.Modeler.Utility;

	using UserRoleIdentifier = Zenranix.Modeler.Security.UserRoleIdentifier;


	/// <summary>
	/// Holds one runtime operation's definition: its fixed id, a type name, named parameter lists,
	/// constant values and the sets of user roles allowed for it.
	/// </summary>
	public sealed class RuntimeOperation
	{
		public RuntimeOperation(string operationId)
		{
			// The id is set only here and cannot change later, unlike the other settable members.
			this.OperationId = operationId;
		}

		public string OperationId { get; }

		public string OperationType { get; set; }

		public Dictionary<string, IEnumerable<string>> Parameters { get; set; } =
			new Dictionary<string, IEnumerable<string>>();

		public Dictionary<string, Object> Constants { get; set; } = new Dictionary<string, object>();

		/// <summary>
		/// Each inner list is one role set. All collections start empty rather than null, so
		/// entries can be added without a check.
		/// </summary>
		public List<List<UserRoleIdentifier>> AllowedUserRoleSets { get; set; } =
			new List<List<UserRoleIdentifier>>();
	}
}
