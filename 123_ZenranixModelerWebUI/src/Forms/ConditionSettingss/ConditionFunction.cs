/*
 * Names a condition function and carries a set of export IDs. Equality and hashing use only the
 * name; the set is left out of both.
 */
using System.Collections.Generic;
using System.Diagnostics.Contracts;

namespace Zenranix.Modeler.WebUI.Forms.ConditionSettingss
{
	internal class ConditionFunction
	{
		private readonly string name;
		private readonly HashSet<string> exportIDs;

		public ConditionFunction(string name)
		{
			this.name = name;
			exportIDs = new HashSet<string>();
		}

		public string Name
		{
			get { return name; }
		}

		/// <summary>
		/// Returns the live set, so callers add or remove IDs on it directly; a HashSet drops a
		/// duplicate ID without error.
		/// </summary>
		public HashSet<string> ExportIDs
		{
			get { return exportIDs; }
		}

		public bool Equals(ConditionFunction other)
		{
			if (ReferenceEquals(null, other))
			{
				return false;
			}
			if (ReferenceEquals(this, other))
			{
				return true;
			}
			return Equals(other.name, name);
		}

		public override bool Equals(object obj)
		{
			if (ReferenceEquals(null, obj))
			{
				return false;
			}
			if (ReferenceEquals(this, obj))
			{
				return true;
			}
			if (obj.GetType() != typeof (ConditionFunction))
			{
				return false;
			}
			return Equals((ConditionFunction) obj);
		}

		public override int GetHashCode()
		{
			return name == null ? 0 : name.GetHashCode();
		}
	}
}
