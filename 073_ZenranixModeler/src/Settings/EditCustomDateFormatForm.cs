/*
 * Dialog for editing one custom date pattern, with three controls. A text box is bound straight to
 * the caller's getter and setter. A read-only example box computes its text through
 * DateTimeFormatHelper.GetDateExample. A grid of supported symbols lets the user append the
 * selected one. The form keeps no copy of the pattern, and each edit goes through setter at once,
 * so a caller that wants cancel behaviour must restore the old value itself, as EditLanguageForm
 * does.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Settings
{
    public class EditCustomDateFormatForm : DefaultFormSpec
    {
        /// <summary>
        /// Reads and writes the pattern wherever the caller keeps it; the form holds no value of
        /// its own.
        /// </summary>
        private readonly Func<string> getter;
        private readonly Action<string> setter;
        /// <summary>
        /// Source of the culture used for the example text.
        /// </summary>
        private readonly Language language;
        /// <summary>
        /// Passed to GetDateExample so an empty pattern shows an empty example instead of "(invalid
        /// pattern)".
        /// </summary>
        private readonly bool allowEmptyPattern;

        public EditCustomDateFormatForm(Func<string> getter, Action<string> setter, Language language, bool allowEmptyPattern = false)
        {
            this.getter = getter;
            this.setter = setter;
            this.language = language;
            this.allowEmptyPattern = allowEmptyPattern;
        }

        public override string Title => "Date Format Symbols";

        /// <summary>
        /// Help rows for the grid; the examples are fixed text for 23 April 2018, 13:37:56.809 and
        /// are not produced by DateTimeFormatHelper, so changing a conversion there leaves them
        /// untouched.
        /// </summary>
        private static readonly SymbolInfo[] symbolInfos = {
            // Year
            new SymbolInfo("y", "2018", "Year"),
            new SymbolInfo("yy", "18", "Year"),
            new SymbolInfo("yyy", "2018", "Year"),
            new SymbolInfo("yyyy", "2018", "Year"),

            // Month of year
            new SymbolInfo("M", "4", "Month"),
            new SymbolInfo("MM", "04", "Month, zero-padded to 2 digits"),
            new SymbolInfo("MMM", "Apr", "Month"),
            new SymbolInfo("MMMM", "April", "Month"),

            // Day of month
            new SymbolInfo("d", "23", "Day of month"),
            new SymbolInfo("dd", "23", "Day of month, zero-padded to 2 digits"),

            // Era
            new SymbolInfo("G", "AD", "Era"),

            // Hour in am/pm (1~12)
            new SymbolInfo("h", "1", "Hour (1-12)"),
            // Hour in am/pm (01~12)
            new SymbolInfo("hh", "1", "Hour (1-12), zero-padded to 2 digits"),
            // Hour in day (0~23)
            new SymbolInfo("H", "13", "Hour (0-23)"),
            // Hour in day (00~23)
            new SymbolInfo("HH", "13", "Hour (0-23), zero-padded to 2 digits"),
            // Hour in day (1~24)
            new SymbolInfo("k", "13", "Hour (1-24)"),
            // Hour in day (01~24)
            new SymbolInfo("kk", "13", "Hour (1-24), zero-padded to 2 digits"),
            // Hour in am/pm (0~11)
            new SymbolInfo("K", "1", "Hour (0-11)"),
            // Hour in am/pm (00~11)
            new SymbolInfo("KK", "1", "Hour (0-11), zero-padded to 2 digits"),
            // AM/PM marker
            new SymbolInfo("a", "AM", "AM or PM"),
            // Minute in hour
            new SymbolInfo("m", "37", "Minute"),
            // Minute in hour (2 digit)
            new SymbolInfo("mm", "37", "Minute, zero-padded to 2 digits"),
            // Second in minute
            new SymbolInfo("s", "56", "Second"),
            // Second in minute (2 digit)
            new SymbolInfo("ss", "56", "Second, zero-padded to 2 digits"),
            // Millisecond (S - Tenths of a second)
            new SymbolInfo("S", "8", "Tenths of a second"),
            // Millisecond (SS - Hundredths of a second)
            new SymbolInfo("SS", "80", "Hundredths of a second"),
            // Millisecond (SSS - Milliseconds)
            new SymbolInfo("SSS", "809", "Milliseconds"),

            // Day in week (1 or 01)
            new SymbolInfo("E", "1", "Day of week"),
            new SymbolInfo("EE", "01", "Day of week, zero-padded to 2 digits"),
            new SymbolInfo("EEE", "Mon", "Day of week"),
            new SymbolInfo("EEEE", "Monday", "Day of week"),

            // Day of year
            new SymbolInfo("D", "113", "Day of year"),
            // Day of year (2 or 3 digit)
            new SymbolInfo("DD", "113", "Day of year, zero-padded to 2 digits"),
            new SymbolInfo("DDD", "113", "Day of year, zero-padded to 3 digits"),

            // Week of year
            new SymbolInfo("w", "17", "Week of year"),
            // Week of year (2 digit)
            new SymbolInfo("ww", "17", "Week of year, zero-padded to 2 digits"),

            // Week year
            new SymbolInfo("Y", "2018", "Week year, use with w for week number formatting"),
            // Week year (2 or more letters)
            new SymbolInfo("YY", "18", "Week year, use with w for week number formatting"),
            new SymbolInfo("YYY", "2018", "Week year, use with w for week number formatting"),
            new SymbolInfo("YYYY", "2018", "Week year, use with w for week number formatting"),

            // General time zone
            new SymbolInfo("z", "W. Europe Daylight Time", "Time zone"),
            new SymbolInfo("zz", "W. Europe Daylight Time", "Time zone"),
            new SymbolInfo("zzz", "W. Europe Daylight Time", "Time zone"),
            new SymbolInfo("zzzz", "W. Europe Daylight Time", "Time zone"),
            // RFC 822 time zone
            new SymbolInfo("Z", "+01:00", "Time zone offset"),
            new SymbolInfo("ZZ", "+01:00", "Time zone offset"),
            new SymbolInfo("ZZZ", "+01:00", "Time zone offset"),
            new SymbolInfo("ZZZZ", "GMT+01:00", "Time zone offset"),
        };

        /// <summary>
        /// Both text boxes use the same getter, so the example is always computed from the pattern
        /// the first box last wrote through setter.
        /// </summary>
        public override void CollectControls(IGroup group, IUIFrameworkForm uiForm)
        {
            group.AddTextBox("Custom date format")
                .Get(getter)
                .Set(setter);

            group.AddTextBox("Format example")
                .Get(() => DateTimeFormatHelper.GetDateExample(getter(), language, allowEmptyPattern))
                .Editable(false);

            // The symbol grid is shown in the dialog only.
            group.AddGrid("Format symbols", () => symbolInfos, ConfigureGrid, 400)
                .ShowLabel()
                .Resizable()
                .Target(Target.Form);
        }

        /// <summary>
        /// Grid with one add button and three read-only columns: the symbol in bold, its example
        /// and its description.
        /// </summary>
        private void ConfigureGrid(Controls.Grids.IEtoGridConfig<SymbolInfo> config)
        {
            // The button is enabled only while at least one symbol is selected, and it is marked
            // as the grid's default button.
            config.AddToolCustomManyButton("Add selected symbol", symbols => OnAppendSymbolAction(symbols.ToList()), EtoIcons.Add)
                .DefaultButton()
                .Enabled(symbols => Result.Conditional(symbols.Any(), "please select a symbol"));

            config.AddTextColumn("Symbol", 1, s => s.symbol).Bold(_ => true);
            config.AddTextColumn("Example", 2, s => s.example);
            config.AddTextColumn("Description", 5, s => s.description);
        }

        /// <summary>
        /// Appends only the first selected symbol, separated by a space: "dd" plus MMMM gives "dd
        /// MMMM", while an empty pattern gives just "MMMM".
        /// </summary>
        private void OnAppendSymbolAction(List<SymbolInfo> symbols)
        {
            // Guards against an empty selection, which would otherwise fail at First().
            if (!symbols.Any())
                return;
            var current = getter();
            var newSymbol = symbols.First().symbol;
            setter(current == "" ? newSymbol : (current + " " + newSymbol));
        }
    }

    /// <summary>
    /// One row of the symbol grid; its fields are read by the grid's column lambdas.
    /// </summary>
    internal class SymbolInfo
    {
        public readonly string symbol;
        public readonly string example;
        public readonly string description;

        public SymbolInfo(string symbol, string example, string description)
        {
            this.symbol = symbol;
            this.example = example;
            this.description = description;
        }
    }
}
