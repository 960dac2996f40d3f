/*
 * Debugger display value for one object: the entity is shown as the type, and the id and state are
 * shown as the value.
 */
using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.Theming;

namespace Zenranix.Modeler.Microflows.Debugger
{
	public class ObjectValue : DebuggerValue
	{
		private static readonly System.Drawing.Image icon = Icons.EntityDebuggerObject;

		public static bool HasOfflineId([CanBeNull] string id)
		{
			// Ids that start with "GUID:" are shown as offline ids; a null id is not an offline
			// id.
			return id != null && id.StartsWith("GUID:");
		}

		public ObjectValue(string name, string id, string entity, string state)
		 : base(name)
		{
			Id = id;
			Entity = entity;
			State = state;
		}

		private string Id { get; }

		private string Entity { get; }

		private string State { get; }

		public int Index { get; set; }
		public override System.Drawing.Image Icon => icon;
		public override string TypeName => Entity;
		/// <summary>
		/// For example, id "12" with state "Changed" shows as (id: "12", state: changed), and an id
		/// starting with "GUID:" is labelled offline id instead.
		/// </summary>
		public override string Value => (HasOfflineId(Id) ? "(offline id: \"" : "(id: \"") + Id + "\", state: " + State.ToLowerInvariant() + ")";

		public IList<SimpleValue> Members { get; set; }
	}
}
