/*
 * Turns the listener's conflict state into what the status bar shows: whether it is visible, the
 * message text, and the border and background colors. It re-raises the listener's StateChanged as
 * its own event, so subscribers read the properties again after each change. Every property is
 * computed from listener.State on each read and nothing is cached. The view model owns the
 * listener: Dispose detaches from it and disposes it.
 */
using System;
using Eto.Drawing;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.VersionControl.Status;
using Zenranix.Modeler.VersionControl.View.Status.Conflicts;
using Zenranix.Modeler.Utility.Help;

namespace Zenranix.Modeler.Core.View.VersionControl
{
	internal class ConflictStatusBarViewModel : IDisposable
	{
		private readonly IConflictStateListener listener;
		private readonly IHelpPageOpener helpPageOpener;

		public Color ActiveTextColor { get; } = Color.FromArgb(35, 43, 59);

		public ConflictStatusBarViewModel(IConflictStateListener listener, IHelpPageOpener helpPageOpener)
		{
			this.listener = listener;
			this.helpPageOpener = helpPageOpener;
			
			// The subscription is removed in Dispose; until then the listener keeps this view
			// model reachable.
			this.listener.StateChanged += OnListenerStateChanged;
		}

		private void OnListenerStateChanged()
		{
			StateChanged?.Invoke();
		}

		public event Action StateChanged;

		public bool ShowStatusBar => listener.State != ConflictBarState.None;

		/// <summary>
		/// Any enum value not listed here throws ArgumentOutOfRangeException on read rather than
		/// showing blank text.
		/// </summary>
		public string StateDescription => listener.State switch
		{
			ConflictBarState.None => "",
			ConflictBarState.Conflicted => "My version (conflicts with repository) → Merge the two versions through the Changes pane",
			ConflictBarState.ResolvingConflicts => "Partially merged version → Resolve remaining conflicts",
			ConflictBarState.AllConflictsResolved => "Merged version → Accept and exit to save the merged version",
			_ => throw new ArgumentOutOfRangeException()
		};
		
		private static Color MergedBorderColor { get; } = Color.FromArgb(87, 202, 87);
		private static Color MergedColor { get; } = Color.FromArgb(119, 221, 119);
		
		private static Color ConflictedBorderColor { get; } = Color.FromArgb(236, 165, 28);
		private static Color ConflictedColor { get; } = Color.FromArgb(249, 192, 58);

		/// <summary>
		/// Only AllConflictsResolved picks the green pair; None, Conflicted and ResolvingConflicts
		/// all fall to the amber pair. The same rule is used for the background below.
		/// </summary>
		public Color ActiveBorderColor => listener.State switch
		{
			ConflictBarState.AllConflictsResolved => MergedBorderColor,
			_ => ConflictedBorderColor
		};

		public Color ActiveBackgroundColor => listener.State switch
		{
			ConflictBarState.AllConflictsResolved => MergedColor,
			_ => ConflictedColor
		};

		public void Dispose()
		{
			// The handler is detached before the listener is disposed, so no state change can
			// reach this object during or after disposal.
			this.listener.StateChanged -= OnListenerStateChanged;
			this.listener.Dispose();
		}
		

		/// <summary>
		/// Has the EventHandler shape so it can be attached directly to a button's Click.
		/// </summary>
		public void ShowMoreInfo(object sender, EventArgs e)
		{
			helpPageOpener.OpenHelpPage("new-merge-algorithm", null);
		}
		
	}
}
