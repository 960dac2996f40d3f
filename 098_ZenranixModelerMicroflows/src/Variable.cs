/*
 * Variable identified by name and data type, with a flag for whether it may be changed and an
 * optional referred identifier.
 */
using System.Diagnostics;
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.Microflows
{
	[DebuggerDisplay("Variable {DisplayMember}")]
	public class Variable : IVariable
	{
		private DataType dataType;
		private readonly string name;
		private readonly bool allowChanges;
		private readonly Identifier referredIdentifier;

		public Variable(string name, DataType dataType, bool allowChanges = true, Identifier referredIdentifier = null)
		{
			this.name = name;
			this.dataType = dataType;
			this.allowChanges = allowChanges;
			this.referredIdentifier = referredIdentifier;
		}

		public string DisplayMember => $"{Name} ({DataType})";

		public string Name => name;

		private static readonly NameConfig nameConfig = NameConfig.AllowReservedWordsNoReservedVariableNamesConfig;

		public static NameConfig NameConfig => Variable.nameConfig;

		/// <summary>
		/// The hash includes the data type, so changing it through this internal setter while the
		/// variable is a key in a hashed collection leaves it stored under the old hash.
		/// </summary>
		public DataType DataType
		{
			get => dataType;
			internal set => dataType = value;
		}

		public bool AllowChanges => allowChanges;

		public Identifier ReferredIdentifier => referredIdentifier;

		/// <summary>
		/// Two variables are equal when their names and data types are equal; AllowChanges and
		/// ReferredIdentifier are ignored, matching GetHashCode.
		/// </summary>
		public override bool Equals(object obj)
		{
			var objVar = obj as Variable;

			if (objVar == null)
				return false;

			if (objVar.Name == Name)
				return objVar.DataType.Equals(DataType);

			return false;
		}

		public override int GetHashCode()
		{
			return Name.GetHashCode() ^ DataType.GetHashCode();
		}
	}
}
