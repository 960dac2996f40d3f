/*
 * Describes a numeric range on a data set parameter. Its bounds are kept as strings, and each
 * bound is switched on or off by its own flag. All four values live in undoable holders saved with
 * the secondary document, and ToString turns them into a readable range.
 */
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.DataStorage.DataSets.Constraints
{
	[ModelClass(nameof(DataSets), nameof(DataSetNumericConstraint))]
	public sealed class DataSetNumericConstraint: DataSetParameterConstraint
	{
		public const string DEFAULT_BEGIN = "0";
		public const bool DEFAULT_APPLY_BEGIN = true;
		public const string DEFAULT_END = "0";
		public const bool DEFAULT_APPLY_END = true;

		/// <summary>
		/// Stored under the name "_Begin" rather than the property name Begin; "_End" below follows
		/// the same pattern.
		/// </summary>
		[ModelProperty(name: "_Begin", retentionType: RetentionType.SecondaryDocument, sdkName: Names.Begin)]
		private readonly UndoAware<string> _begin;

		[ModelProperty(name: nameof(ApplyBegin), retentionType: RetentionType.SecondaryDocument, sdkName: Names.ApplyBegin)]
		private readonly UndoAware<bool> _applyBegin;

		[ModelProperty(name: "_End", retentionType: RetentionType.SecondaryDocument, sdkName: Names.End)]
		private readonly UndoAware<string> _end;

		[ModelProperty(name: nameof(ApplyEnd), retentionType: RetentionType.SecondaryDocument, sdkName: Names.ApplyEnd)]
		private readonly UndoAware<bool> _applyEnd;

		public string Begin
		{
			get => _begin.Value;
			set => _begin.Value = value;
		}

		public bool ApplyBegin
		{
			get => _applyBegin.Value;
			set => _applyBegin.Value = value;
		}

		public string End
		{
			get => _end.Value;
			set => _end.Value = value;
		}

		public bool ApplyEnd
		{
			get => _applyEnd.Value;
			set => _applyEnd.Value = value;
		}

		/// <summary>
		/// The flags choose the text. With Begin "5" and End "10", both on gives "5 to 10", only
		/// Begin gives "5 or greater", only End gives "Less than 10", and neither gives "All
		/// numbers".
		/// </summary>
		public override string ToString()
		{
			var formatInfo = DoubleUtil.InvariantNumberFormatInfo;
			if (ApplyBegin && ApplyEnd)
				return Begin.ToString(formatInfo) + " to " + End.ToString(formatInfo);
			if (ApplyBegin)
				return Begin.ToString(formatInfo) + " or greater";
			if (ApplyEnd)
				return "Less than " + End.ToString(formatInfo);
			return "All numbers";
		}

		/// <summary>
		/// The defaults apply both bounds at "0", which renders as "0 to 0".
		/// </summary>
		public DataSetNumericConstraint(IDataSetParameter container)
			: base(container)
		{
			_begin = new UndoAware<string>(this, DEFAULT_BEGIN);
			_applyBegin = new UndoAware<bool>(this, DEFAULT_APPLY_BEGIN);
			_end = new UndoAware<string>(this, DEFAULT_END);
			_applyEnd = new UndoAware<bool>(this, DEFAULT_APPLY_END);
		}
	}
}
