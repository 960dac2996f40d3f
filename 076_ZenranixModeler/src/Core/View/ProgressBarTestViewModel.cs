/*
 * Holds the process duration the progress test dialog binds to; the setter goes through the base
 * SetField, while the constructor writes the field directly.
 */
using Zenranix.Modeler.Controls.ViewModels;

namespace Zenranix.Modeler.Core.View;

internal class ProgressBarTestViewModel : ViewModel
{
    private double duration;

    public double Duration
    {
        get => duration;
        set => SetField(ref duration, value);
    }

    public ProgressBarTestViewModel(double duration)
    {
        this.duration = duration;
    }
}
