/*
 * Stores a numeric range for a data set parameter as begin and end texts, each with a flag for
 * whether that bound applies. All four values sit in UndoAware wrappers and change only through
 * UndoManager.PropDo, so edits can be undone. A new constraint starts at "0" to "0" with both
 * bounds on, and ToString words the range from which flags are set.
 */
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.DataStorage.DataSets
{
	[ModelClass("DataSets", "DataSetNumericConstraint")]
	public class DataSetNumericConstraint : DataSetParameterConstraint
	{
		private readonly UndoAware<string> begin;
		private readonly UndoAware<bool> applyBegin;
		private readonly UndoAware<string> end;
		private readonly UndoAware<bool> applyEnd;

	    public DataSetNumericConstraint(IDataSetParameter container)
			: base(container)
		{
			// Bounds are kept as text, not numbers. A bound switched off keeps its text, which
			// ToString then leaves out.
			this.begin = new UndoAware<string>(this, "0");
			this.applyBegin = new UndoAware<bool>(this, true);
			this.end = new UndoAware<string>(this, "0");
			this.applyEnd = new UndoAware<bool>(this, true);
		}

        [ModelProperty("_Begin")]
		internal string Begin
		{
			get { return this.begin.Value; }
			set
			{
				UndoManager.PropDo(this, "begin", ()
					=> this.begin.Value = value);
			}
		}

        [ModelProperty("ApplyBegin")]
		internal bool ApplyBegin
		{
			get { return this.applyBegin.Value; }
			set
			{
				UndoManager.PropDo(this, "apply begin", ()
					=> this.applyBegin.Value = value);
			}
		}

        [ModelProperty("_End")]
		internal string End
		{
			get { return this.end.Value; }
			set
			{
				UndoManager.PropDo(this, "end", ()
					=> this.end.Value = value);
			}
		}

        [ModelProperty("ApplyEnd")]
		internal bool ApplyEnd
		{
			get { return this.applyEnd.Value; }
			set
			{
				UndoManager.PropDo(this, "apply end", ()
					=> this.applyEnd.Value = value);
			}
		}

		public override string ToString()
		{
			var format = DoubleUtil.InvariantNumberFormatInfo;
			// The flags choose the wording. With Begin "5" and End "10": both set gives "5 to 10",
			// only ApplyBegin gives "5 or greater", only ApplyEnd gives "Less than 10", and
			// neither gives "All numbers".
			if (this.ApplyBegin && this.ApplyEnd)
				return string.Format("{0} to {1}", this.Begin.ToString(format), this.End.ToString(format));
            if (this.ApplyBegin)
                return string.Format("{0} or greater", this.Begin.ToString(format));
            if (this.ApplyEnd)
                return string.Format("Less than {0}", this.End.ToString(format));
		    return "All numbers";
		}
	}
}
