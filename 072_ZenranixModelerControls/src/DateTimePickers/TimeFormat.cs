/*
 * Chooses short or long time display; the values are fixed at 0 and 1.
 */
namespace Zenranix.Modeler.Controls.DateTimePickers;

public enum TimeFormat
{
    ShortTime = 0,
    LongTime = 1
}
