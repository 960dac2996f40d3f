/*
 * A progress window that can be shown, refreshed, given a percentage and closed, and that exposes
 * a Shown event.
 */
using System;
using Zenranix.Modeler.Controls.Windows;

namespace Zenranix.Modeler.UIFramework.Progress
{
    public interface IProgressForm : IWindowProperties
    {
        event EventHandler<EventArgs> Shown;

        void Show();

        void Refresh();

        void UpdateProgress(int progressPercentage);

        void Close();
    }
}
