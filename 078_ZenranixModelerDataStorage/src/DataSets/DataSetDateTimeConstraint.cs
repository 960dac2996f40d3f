/*
 * Holds the date-time interval a data set parameter is limited to, as a modifier plus a length,
 * and starts at Last and Month. Both values live in UndoAware wrappers owned by this object. Each
 * setter runs its assignment through UndoManager.PropDo under a label, so the change is recorded
 * for undo. ToString builds display text from the two values.
 */
using System;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.DataStorage.DataSets
{
	/// <summary>
	/// Parameter constraint for data set parameters of type Datetime.
	/// </summary>
	[ModelClass("DataSets", "DataSetDateTimeConstraint")]
	public class DataSetDateTimeConstraint : DataSetParameterConstraint
	{
		private readonly UndoAware<DateTimeIntervalModifier> modifier;
		private readonly UndoAware<DateTimeIntervalLength> length;

	    public DataSetDateTimeConstraint(IDataSetParameter container)
			: base(container)
		{
			// A new constraint starts with modifier Last and length Month until a setter changes
			// them.
			this.modifier = new UndoAware<DateTimeIntervalModifier>(this, DateTimeIntervalModifier.Last);
			this.length = new UndoAware<DateTimeIntervalLength>(this, DateTimeIntervalLength.Month);
		}

        [ModelProperty("Modifier")]
		public DateTimeIntervalModifier Modifier
		{
			get { return this.modifier.Value; }
			set
			{
				// Going through PropDo instead of assigning the wrapper directly is what makes the
				// change undoable; the string labels the step.
				UndoManager.PropDo(this, "modifier", () => 
                    {
				        this.modifier.Value = value;
				    });
			}
		}

        [ModelProperty("Length")]
		public DateTimeIntervalLength Length
		{
			get { return this.length.Value; }
			set
			{
				UndoManager.PropDo(this, "length", () =>
					{
					    this.length.Value = value;
					});
			}
		}

		public override string ToString()
		{
			switch (this.Modifier)
			{
				// Open-ended modifiers ignore the length, so it is left out of the text.
				case DateTimeIntervalModifier.Always:
				case DateTimeIntervalModifier.Past:
				case DateTimeIntervalModifier.Future:
					return this.Modifier.ToString();
				default:
					// Any other modifier gets the length field's text, lower-cased, after the
					// modifier name.
					return String.Format(
					    "{0} {1}", 
                        this.Modifier, 
                        this.length.ToString().ToLowerInvariant());
			}
		}
	}
}
