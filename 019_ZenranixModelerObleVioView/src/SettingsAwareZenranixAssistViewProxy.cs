/*
 * Wraps the assist view and chooses between the real view and an empty one according to the
 * EnableZenranixAssist setting. Drawing and mouse calls go to whichever view is current, and a
 * settings save can swap it.
 */
using System;
using System.Drawing;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Microflows.ZenranixAssist;

namespace Zenranix.Modeler.ObleVio.View
{
	internal class SettingsAwareZenranixAssistViewProxy : IZenranixAssistView, IDisposable
	{
		private readonly IModelerSettingsManager modelerSettingsManager;
		private readonly IGuiThreadExecutor guiThreadExecutor;
		private readonly Func<IZenranixAssistView> realViewFactory;

		private IZenranixAssistView view;
		/// <summary>
		/// Last applied setting value; a save only swaps views when the new value differs from it.
		/// </summary>
		private bool isZenranixAssistEnabled;

		public SettingsAwareZenranixAssistViewProxy(IModelerSettingsManager modelerSettingsManager,
			IGuiThreadExecutor guiThreadExecutor, Func<IZenranixAssistView> realViewFactory)
		{
			this.modelerSettingsManager = modelerSettingsManager;
			this.guiThreadExecutor = guiThreadExecutor;
			this.realViewFactory = realViewFactory;

			modelerSettingsManager.SettingsSaved += ModelerSettingsManagerOnSettingsSaved;
			isZenranixAssistEnabled = modelerSettingsManager.Settings.EnableZenranixAssist;
			// The real view is created only when the setting is on, so the factory is not invoked
			// while assist is disabled.
			this.view = isZenranixAssistEnabled
				? realViewFactory.Invoke()
				: new EmptyZenranixAssistView()
				;
		}

		public void Draw(Graphics graphics)
		{
			view.Draw(graphics);
		}

		public bool CanHandleClick(Point location)
		{
			return view.CanHandleClick(location);
		}

		public void MouseClick(Point location)
		{
			view.MouseClick(location);
		}

		public void MouseMove(Point location)
		{
			view.MouseMove(location);
		}

		private void ModelerSettingsManagerOnSettingsSaved()
		{
			// Runs through the GUI thread executor. Saving other settings leaves the current view
			// in place, because the swap happens only when the flag changed.
			guiThreadExecutor.Execute(() =>
			{
				if (isZenranixAssistEnabled != modelerSettingsManager.Settings.EnableZenranixAssist)
				{
					var oldView = view;
					isZenranixAssistEnabled = modelerSettingsManager.Settings.EnableZenranixAssist;
					this.view = isZenranixAssistEnabled
						? realViewFactory.Invoke()
						: new EmptyZenranixAssistView()
						;

					// Disposed only after the field points at the replacement, so later calls
					// never reach the old view.
					oldView.Dispose();
				}
			});
		}

		public void Dispose()
		{
			modelerSettingsManager.SettingsSaved -= ModelerSettingsManagerOnSettingsSaved;
			view.Dispose();
		}
	}
}
