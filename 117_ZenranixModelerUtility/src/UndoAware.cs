using System;
using Zenranix.Common;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.Utility
{
	/// <summary>
	/// Stores a value, but records undo actions.
	/// Due to the nature of the undo actions a change to this type cannot be reported as ModifiedChild.
	/// </summary>
	[Serializable]
	public class UndoAware<T> : Pointer<T>
	{
		private readonly IUndoManagerProvider provider;
		private readonly bool purelyVisual;
		private T val;

		/// <summary>
		/// Creates a UndoAware.
		/// </summary>
		/// <param name="provider">the provider on which undo actions are recorded.</param>
		/// <param name="initialValue">initial value of this UndoAware.</param>
		public UndoAware(IUndoManagerProvider provider, T initialValue, bool purelyVisual = false)
		{
			this.provider = provider ?? throw new ArgumentNullException("provider");
			this.val = initialValue;
			this.purelyVisual = purelyVisual;
		}

		/// <summary>
		/// Creates a UndoAware that starts at the default value of T.
		/// </summary>
		public UndoAware(IUndoManagerProvider provider)
			: this(provider, default(T))
		{
		}

		/// <summary>
		/// Value.
		/// </summary>
		public T Value
		{
			get { return val; }
			set
			{
				// With undo globally disabled the value is set with no record and no manager
				// lookup.
				if (UndoManager.TotallyDisableUndo)
				{
					val = value;
					return;
				}

				UndoManager undoManager = provider.GetUndoManager();
				// Without a manager the value still changes, just without an undo record.
				if (null != undoManager)
				{
					// Old and new values are captured before assigning so the closures restore
					// exact values.
					var oldValue = val;
					var newValue = value;
					undoManager.AddAction(new UndoAction(() => { val = newValue; }, () => { val = oldValue; }, purelyVisual));
				}
				val = value;
			}
		}

		public override string ToString()
		{
			// Throws when the stored value is null.
			return val.ToString();
		}

		public override bool Equals(object obj)
		{
		    if (!(obj is UndoAware<T> other))
		    {
		        return false;
		    }

		    // Compares stored values only, not providers; throws when this value is null.
		    return val.Equals(other.val);
		}

		public override int GetHashCode()
		{
			return val.GetHashCode();
		}

		void Pointer<T>.Set(T t)
		{
			Value = t;
		}

		T Pointer<T>.Get()
		{
			return Value;
		}
	}
}
