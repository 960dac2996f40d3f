/*
 * Adds a typed value to the property view model, together with the last value known to be on the
 * object, so that edits can be committed or rolled back. Value holds the pending edit and
 * lastValue the value that was last read or stored. Commit writes to the object only when the two
 * differ, and a rejected write restores the last value.
 */
using Zenranix.Common;
using Zenranix.Modeler.UIFramework.Properties;


namespace Zenranix.Modeler.Core.View.ToolWindows
{
	internal class PropertiesPropertyViewModel<TValue> : PropertiesPropertyViewModel
	{
		private readonly bool commitOnValueChanged;
		private TValue lastValue;
		private TValue value;

		public TValue Value
		{
			get => this.value;

			[UsedImplicitly]
			set
			{
				// When commitOnValueChanged is true, every real change is written through Commit
				// right away; otherwise Commit is left to the caller.
				if (SetField(ref this.value, value))
				{
					if (commitOnValueChanged)
					{
						Commit();
					}
				}
			}
		}

		public override bool HasChangedValue
		{
			get
			{
				// A null or empty-string default always counts as unchanged. With a default of 0
				// and a Value of 5, Equals fails, so this reports a change.
				switch (PropertyInfo.DefaultValue)
				{
					case null:
					case string s when string.IsNullOrEmpty(s):
						return false;
					default:
						return Value != null && !Value.Equals(PropertyInfo.DefaultValue);
				}
			}
		}

		public PropertiesPropertyViewModel(IPropertyContext propertyContext, bool commitOnValueChanged = true) :
			base(propertyContext)
		{
			this.commitOnValueChanged = commitOnValueChanged;
			// The property's current value seeds both fields, so a new view model reports nothing
			// to commit.
			this.value = this.lastValue = (TValue)PropertyInfo.GetValue();
		}

		public override void Commit()
		{
			if (ReferenceEquals(Value, lastValue))
			{
				return;
			}

			// When lastValue is null and Value is not, Equals returns false, so the write still
			// happens.
			if (Value?.Equals(lastValue) == true)
			{
				return;
			}

			if (PropertiesObject.SetPropertyValue(PropertyInfo, Value))
			{
				AcceptChanges();
			}
			else
			{
				// A rejected write sets Value back to lastValue. With commit-on-change this calls
				// Commit again, which returns early because the two are now equal.
				UndoChanges();
			}
		}

		public override void UndoChanges()
		{
			Value = lastValue;
		}

		private void AcceptChanges()
		{
			lastValue = Value;
		}
	}
}
