/*
 * Base class for view models that raise PropertyChanged through a dispatcher shared by every
 * instance. Property setters go through SetField, which stores the new value and sends a
 * notification only when the value actually differs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Zenranix.Common;

namespace Zenranix.Modeler.Controls.ViewModels
{
	public abstract class ViewModel : INotifyPropertyChanged, IDisposable
	{
		private string automationId;

		/// <summary>
		/// A single static dispatcher serves all view models, so SetDispatcher replaces it for
		/// every instance, including ones that already exist.
		/// </summary>
		protected static IDispatcher dispatcher = new ViewModelDispatcher();

		public string AutomationId
		{
			get
			{
				return automationId;
			}
			protected set
			{
				SetField(ref automationId, value);
			}
		}

		public event PropertyChangedEventHandler PropertyChanged;

		public static void SetDispatcher(IDispatcher _dispatcher)
		{
			dispatcher = _dispatcher;
		}

		/// <summary>
		/// The cast throws InvalidCastException when this instance is not a TViewModel.
		/// </summary>
		public virtual TViewModel WithAutomationId<TViewModel>([NotNull] string staticAutomationId) where TViewModel : ViewModel
		{
			AutomationId = staticAutomationId;
			return (TViewModel)this;
		}

		public void Dispose()
		{
			Dispose(disposing: true);
			GC.SuppressFinalize(this);
		}

		[NotifyPropertyChangedInvocator]
		protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = "")
		{
			// Nothing is dispatched when there are no subscribers. The inner null check covers
			// handlers removed before the dispatched action runs.
			if (this.PropertyChanged != null)
			{
				Invoke(delegate
				{
					this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
				});
			}
		}

		protected bool SetField<T>(ref T field, T value, [NotNull] IEqualityComparer<T> comparer, [CallerMemberName] string propertyName = "")
		{
			return SetField(ref field, value, comparer.Equals, propertyName);
		}

		protected bool SetField<T>(ref T field, T value, [CallerMemberName] string propertyName = "")
		{
			return SetField(ref field, value, EqualityComparer<T>.Default.Equals, propertyName);
		}

		/// <summary>
		/// Returns false and raises nothing when areEqual reports a match; for example, setting 5
		/// over 5 leaves the field unchanged.
		/// </summary>
		protected bool SetField<T>(ref T field, T value, Func<T, T, bool> areEqual, [CallerMemberName] string propertyName = "")
		{
			if (areEqual(field, value))
			{
				return false;
			}
			field = value;
			OnPropertyChanged(propertyName);
			return true;
		}

		protected static void Invoke(Action action)
		{
			dispatcher.Invoke(action);
		}

		protected static void AsyncInvoke(Action action)
		{
			dispatcher.AsyncInvoke(action);
		}

		/// <summary>
		/// Empty hook for subclasses; Dispose() calls it with true and then suppresses
		/// finalization.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
		}
	}
}
