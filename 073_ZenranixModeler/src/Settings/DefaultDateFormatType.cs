/*
 * Chooses whether a default format covers a date, a time, or both.
 */
namespace Zenranix.Modeler.Settings
{
    public enum DefaultDateFormatType
    {
        Date, Time, DateTime
    }
}
