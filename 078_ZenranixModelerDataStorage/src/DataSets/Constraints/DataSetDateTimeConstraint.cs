/*
 * Stores a relative date range on a data set parameter as a modifier and a period length. Each
 * value is kept in an undoable holder and saved with the secondary document. ToString turns the
 * pair into short text such as "Next week".
 */
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.DataStorage.DataSets.Constraints
{
	[ModelClass(nameof(DataSets), nameof(DataSetDateTimeConstraint))]
	public sealed class DataSetDateTimeConstraint: DataSetParameterConstraint
	{
		public const DateTimeIntervalModifier DEFAULT_MODIFIER = DateTimeIntervalModifier.Last;
		public const DateTimeIntervalLength DEFAULT_LENGTH = DateTimeIntervalLength.Month;

		[ModelProperty(name: nameof(Modifier), retentionType: RetentionType.SecondaryDocument, sdkName: Names.Modifier)]
		private readonly UndoAware<DateTimeIntervalModifier> _modifier;

		[ModelProperty(name: nameof(Length), retentionType: RetentionType.SecondaryDocument, sdkName: Names.Length)]
		private readonly UndoAware<DateTimeIntervalLength> _length;

		public DateTimeIntervalModifier Modifier
		{
			get => _modifier.Value;
			set => _modifier.Value = value;
		}

		public DateTimeIntervalLength Length
		{
			get => _length.Value;
			set => _length.Value = value;
		}

		/// <summary>
		/// Always, Past and Future stand alone, so Length is left out of the text. Any other
		/// modifier is joined with the lower-cased length: for example, Last with Month gives "Last
		/// month".
		/// </summary>
		public override string ToString()
		{
			switch (Modifier)
			{
				case DateTimeIntervalModifier.Always:
				case DateTimeIntervalModifier.Past:
				case DateTimeIntervalModifier.Future:
					return Modifier.ToString();
				default:
					return $"{Modifier} {Length.ToString().ToLowerInvariant()}";
			}
		}

		/// <summary>
		/// Both values start at the defaults, so a newly created constraint reads "Last month".
		/// </summary>
		public DataSetDateTimeConstraint(IDataSetParameter container)
			: base(container)
		{
			_modifier = new UndoAware<DateTimeIntervalModifier>(this, DEFAULT_MODIFIER);
			_length = new UndoAware<DateTimeIntervalLength>(this, DEFAULT_LENGTH);
		}
	}

	public enum DateTimeIntervalLength
	{
		Day,
		Week,
		Period,
		Month,
		Quarter,
		Year,
	}

	public enum DateTimeIntervalModifier
	{
		Last,
		This,
		Next,
		Past,
		Future,
		Always,
	}
}
