/*
 * Declares the contracts for feature commands and the context they react to. Listeners raise a
 * bare change event, context values add a typed payload, and commands expose captions, state
 * flags, Execute and a StateChanged event.
 */
#nullable disable
using System;
using Zenranix.Modeler.Internationalization;

namespace Zenranix.Modeler.Core.Commands
{
	public interface ICommandContextListener
	{
		event Action ContextChanged;
	}

	public interface ICommandContextValue<T>
	{
		T Value { get; }
		event Action<T> ValueChanged;
	}

	public interface ICommandContextWatcher : ICommandContextListener
	{
		/// <summary>
		/// Match adds a yes-or-no reading to the inherited ContextChanged event.
		/// </summary>
		bool Match { get; }
	}

	public interface IFeatureCommand
	{
		LocalizableString Caption { get; }
		LocalizableString MenuItemCaption { get; }
		LocalizableString Tooltip { get; }
		bool Enabled { get; }
		bool Visible { get; }
		bool CanExecute { get; }
		void Execute(IFeatureCommandContext context);
		void Refresh();
		event Action<FeatureCommandState> StateChanged;
	}
}
