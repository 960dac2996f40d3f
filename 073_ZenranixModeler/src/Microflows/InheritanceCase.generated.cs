using System;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows;


namespace Zenranix.Modeler.Microflows
{
    /// <summary>
    /// This class is read only. Changes you make will be overwritten when Modeler source is updated.
    /// </summary>
    [ModelClass("Microflows", "InheritanceCase")]
    public class InheritanceCase : CaseValue
	{
		#region Properties

		/// <summary>
		/// Gets or sets the Value for this InheritanceCase
		/// </summary>
		[ModelProperty("Value", Zenranix.Modeler.Storage.RetentionType.WithContainer)]
		public Zenranix.Modeler.DomainModels.EntityIdentifier Value { get; set; }

		#endregion

		#region Constructors
		/// <summary>
		/// Constructs a new InheritanceCase with the given <c>value</c>.
		/// </summary>
		/// <param name="value"></param>
		public InheritanceCase(Zenranix.Modeler.DomainModels.EntityIdentifier value)
			: this(value, null)
		{
        this.Value = value;
        }
		
		public InheritanceCase(Zenranix.Modeler.DomainModels.EntityIdentifier value, Zenranix.Modeler.Microflows.SequenceFlow container)
			: base(container)
		{
        this.Value = value;
        }

		[UsedImplicitly]
		protected InheritanceCase(Zenranix.Modeler.Microflows.SequenceFlow container)
			: this((Zenranix.Modeler.DomainModels.EntityIdentifier)null, container)
		{
        }
		#endregion
        #region Overrides
		/// <summary>
		/// Overrides default ToString()
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			return ObjectUtil.Apply(Value, v => v.ToString(), "(empty)");
		}
		

		#region Equality comparison
		/// <summary>
		/// Only reached from Equals(object) after the null and type checks, so other is never null.
		/// </summary>
		private bool Equals(InheritanceCase other)
		{
			// object.Equals accepts nulls, so two cases that both lack a Value are equal.
			return object.Equals(Value, other.Value);
		}

		public override bool Equals(object obj)
		{
			if (obj == null)
			{
				return false;
			}
			if (ReferenceEquals(this, obj))
			{
				return true;
			}
			// Exact type match, so a subclass instance never equals an InheritanceCase; this keeps
			// Equals symmetric.
			if (obj.GetType() != this.GetType())
			{
				return false;
			}
			return Equals((InheritanceCase) obj);
		}

		public override int GetHashCode()
		{
			// Zero for a missing Value keeps the hash consistent with Equals, where two null
			// Values compare equal.
			return Value != null ? Value.GetHashCode() : 0;
		}

		#endregion
		#endregion
    }
}
