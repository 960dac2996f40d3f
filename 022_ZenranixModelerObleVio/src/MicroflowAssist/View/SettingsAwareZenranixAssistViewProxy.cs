/*
 * Forwards every view call to an inner assist view, which comes from the factory or is an
 * EmptyZenranixAssistView depending on the EnableZenranixAssist setting. The proxy listens for
 * settings saves and swaps the inner view through the GUI thread executor when that flag changes,
 * disposing the replaced view. Dispose detaches the listener and disposes the current view.
 */
using System;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Microflows.ZenranixAssist;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist.View
{
    /// <summary>
    /// Wraps the actual view, but when AssistEnabled setting changes, it:
    /// 1) disposes the wrapped view
    /// 2) creates the new wrapped view
    /// </summary>
    public class SettingsAwareZenranixAssistViewProxy : IZenranixAssistView
    {
        private readonly IModelerSettingsManager modelerSettingsManager;
        private readonly IGuiThreadExecutor guiThreadExecutor;
        private readonly Func<IZenranixAssistView> realViewFactory;

        private IZenranixAssistView view;
        /// <summary>
        /// Holds the last seen value of the setting. Each save is compared against it, so saves
        /// that change other settings do not rebuild the view.
        /// </summary>
        private bool isZenranixAssistEnabled;

        public SettingsAwareZenranixAssistViewProxy(IModelerSettingsManager modelerSettingsManager, IGuiThreadExecutor guiThreadExecutor, Func<IZenranixAssistView> realViewFactory)
        {
            this.modelerSettingsManager = modelerSettingsManager;
            this.guiThreadExecutor = guiThreadExecutor;
            this.realViewFactory = realViewFactory;
            modelerSettingsManager.SettingsSaved += ModelerSettingsManagerOnSettingsSaved;
            isZenranixAssistEnabled = modelerSettingsManager.Settings.EnableZenranixAssist;
            this.view = isZenranixAssistEnabled ? realViewFactory() : new EmptyZenranixAssistView();
        }

        public void Draw(System.Drawing.Graphics graphics)
        {
            this.view.Draw(graphics);
        }

        public void OnDragOver()
        {
            this.view.OnDragOver();
        }

        public void OnDragDrop()
        {
            this.view.OnDragDrop();
        }

        public bool CanHandleClick(System.Drawing.Point location)
        {
            return this.view.CanHandleClick(location);
        }

        public void MouseClick(System.Drawing.Point location)
        {
            this.view.MouseClick(location);
        }

        public void MouseMove(System.Drawing.Point location)
        {
            this.view.MouseMove(location);
        }

        private void ModelerSettingsManagerOnSettingsSaved()
        {
            // The swap is handed to guiThreadExecutor instead of running on whichever thread
            // raised SettingsSaved.
            this.guiThreadExecutor.Execute(() =>
            {
                if (this.isZenranixAssistEnabled == modelerSettingsManager.Settings.EnableZenranixAssist) return;

                // The field points at the new view before the old one is disposed, so forwarded
                // calls never reach a disposed view.
                var disposedView = this.view;

                isZenranixAssistEnabled = modelerSettingsManager.Settings.EnableZenranixAssist;
                this.view = isZenranixAssistEnabled ? this.realViewFactory() : new EmptyZenranixAssistView();

                disposedView.Dispose();
            });
        }

        public void Dispose()
        {
            // Unsubscribing first stops later saves from creating a new inner view after this
            // proxy is disposed.
            modelerSettingsManager.SettingsSaved -= ModelerSettingsManagerOnSettingsSaved;
            view.Dispose();
        }
    }
}
