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
    [ModelClass("Microflows", "NoCase")]
    public class NoCase : CaseValue
	{
		#region Constructors
		
		/// <summary>
		/// Creates a case with no containing SequenceFlow.
		/// </summary>
		public NoCase()
			: this(null)
		{
        }
		
		[UsedImplicitly]
		protected NoCase(Zenranix.Modeler.Microflows.SequenceFlow container)
			: base(container)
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
			return "";
		}
		

		#region Equality comparison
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
			if (obj.GetType() != this.GetType())
			{
				return false;
			}
			// A NoCase holds no value, so any two of the same exact type are equal.
			return true;
		}

		public override int GetHashCode()
		{
			// Constant hash, consistent with all same-type instances being equal.
			return 0;
		}

		#endregion
		#endregion
    }
}
