    /*
     * Pairs a start variable name with an association id and renders them as a path such as
     * "$Order/Order_Line", with placeholders for missing parts. Equality compares the associations
     * resolved through the stored context, while the hash uses the id and the name directly.
     */
    using System;
    using Zenranix.Modeler.Common;
    using Zenranix.Modeler.DomainModels;
    using Zenranix.Modeler.Projects;
namespace Zenranix.Modeler.Microflows.Actions
{
    public class VariableAndAssociation
    {
        
        readonly IHasContext context;

        public string StartVariableName { get; set; }

        public Identifier<IAssociation> AssociationId { get; set; }

        public VariableAndAssociation(IHasContext context, string variableName, Identifier<IAssociation> associationId)
        {
            this.context = context;
            this.StartVariableName = variableName;
            this.AssociationId = associationId;
        }

        /// <summary>
        /// Resolved again on every read, through the context given at construction.
        /// </summary>
        public IAssociation Association
        {
            get
            {
                Identifier<IAssociation> assocId = this.AssociationId;
                return assocId.Resolve<IAssociation>(this.context);
            }
        }
        
        /// <summary>
        /// Four cases: both set gives "$name/association"; variable only or association only puts a
        /// placeholder in the missing half; neither gives an empty string.
        /// </summary>
        public override string ToString()
        {
            if(!String.IsNullOrEmpty(this.StartVariableName) && this.AssociationId != null) {
                return "$" + this.StartVariableName + "/" + this.AssociationId.Name;
            }
            else if(!String.IsNullOrEmpty(this.StartVariableName) && this.AssociationId == null) {
                return "$" + this.StartVariableName + "/(no association selected)";
            }
            else if(String.IsNullOrEmpty(this.StartVariableName) && this.AssociationId != null) {
                return "(no input variable selected)/" + this.AssociationId.Name;
            }
            else 
            {
                return "";
            }
        }
		
		/// <summary>
		/// Equal when both lack an association or their resolved associations are equal, and both
		/// names are empty or equal; any object that is not a VariableAndAssociation gives false.
		/// </summary>
		public override bool Equals(object obj)
		{
			VariableAndAssociation otherObject = obj as VariableAndAssociation;
			if (otherObject == null)
			{
				return false;
			}
			if (otherObject.AssociationId == null)
			{
				if (this.AssociationId != null)
				{
					return false;
				}
			}
			else if (!object.Equals(otherObject.Association, this.Association))
			{
				return false;
			}
			// Null and empty names are treated as the same.
			if (String.IsNullOrEmpty(otherObject.StartVariableName))
			{
				if (!String.IsNullOrEmpty(this.StartVariableName))
				{
					return false;
				}
			}
			else if (!otherObject.StartVariableName.Equals(this.StartVariableName))
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// XORs the hashes of whichever of the association id and the name are non-null, giving 0
		/// when both are null.
		/// </summary>
		public override int GetHashCode()
		{
			int hash = 0;
			if (this.AssociationId != null)
			{
				hash = hash ^ this.AssociationId.GetHashCode();
			}
			if (this.StartVariableName != null)
			{
				hash = hash ^ this.StartVariableName.GetHashCode();
			}
			return hash;
		}
	}
}
