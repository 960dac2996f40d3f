/*
 * Chooses short or long date display for date pickers.
 */
using Zenranix.Common;

namespace Zenranix.Modeler.Controls.DateTimePickers;

[PublicAPI]
public enum DateFormat
{
    ShortDate,
    LongDate
}
