/*
 * Pairs a start variable name with an association identifier, resolving the association through a
 * context. It is used as a caption argument and for equality. ToString renders "$var/assoc" and a
 * placeholder for whichever half is missing.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Projects;

namespace Zenranix.Modeler.Microflows.Actions
{
	public class VariableAndAssociation
	{
		private readonly IHasContext context;

		public string StartVariableName { get; set; }
		public Identifier<IAssociation> AssociationId { get; set; }

		public VariableAndAssociation(IHasContext context, string variableName,
			Identifier<IAssociation> associationId)
		{
			this.context = context;
			StartVariableName = variableName;
			AssociationId = associationId;
		}

		public IAssociation Association => AssociationId.Resolve(context);

		public override string ToString()
		{
			if (!string.IsNullOrEmpty(StartVariableName) && AssociationId != null)
				return "$" + StartVariableName + "/" + AssociationId.Name;
			if (!string.IsNullOrEmpty(StartVariableName) && AssociationId == null)
				return "$" + StartVariableName + "/(no association selected)";
			if (string.IsNullOrEmpty(StartVariableName) && AssociationId != null)
				return "(no input variable selected)/" + AssociationId.Name;
			// Both halves are absent here.
			return "";
		}

		/// <summary>
		/// Associations are compared after resolving them through each object's context. Start
		/// variable names compare ordinally, and null and empty are treated as equal.
		/// </summary>
		public override bool Equals(object obj)
		{
			var compareWith = obj as VariableAndAssociation;
			if (compareWith == null) return false;
			if (compareWith.AssociationId == null)
			{
				if (AssociationId != null) return false;
			}
			else if (!Equals(compareWith.Association, Association)) return false;

			if (string.IsNullOrEmpty(compareWith.StartVariableName))
			{
				if (!string.IsNullOrEmpty(StartVariableName)) return false;
			}
			else if (!compareWith.StartVariableName.Equals(StartVariableName)) return false;

			return true;
		}

		/// <summary>
		/// Hashing uses the identifier, not the resolved association, and skips an empty name, so a
		/// null name and an empty name hash alike.
		/// </summary>
		public override int GetHashCode()
		{
			var result = 0;
			if (AssociationId != null)
				result ^= AssociationId.GetHashCode();
			if (!string.IsNullOrEmpty(StartVariableName))
				result ^= StartVariableName.GetHashCode();
			return result;
		}
	}
}
