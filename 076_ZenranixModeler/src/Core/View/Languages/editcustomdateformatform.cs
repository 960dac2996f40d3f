/*
 * Shows a dialog for editing a custom date format pattern through a getter and setter supplied by
 * the caller, next to a live example and a reference grid of format symbols. The pattern text box
 * reads and writes straight through those delegates, so edits land in the caller's storage at
 * once. The example box recomputes from the getter for the given language. The grid lists a fixed
 * static table of symbols, and its default button appends the first selected symbol to the pattern
 * through the same setter, which the example box then reflects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Controls.Grids;
using Zenranix.Modeler.Controls.Grids.Columns;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Settings;
using Zenranix.Modeler.Utility;
namespace Zenranix.Modeler.Core.View.Languages
{
    /// <summary>
    /// Holds no pattern of its own; the getter and setter are its only storage, so the caller
    /// decides whether changes made here are kept or rolled back.
    /// </summary>
    public class EditCustomDateFormatForm : DefaultFormSpec
    {
        private readonly Func<string> getter;
        private readonly Action<string> setter;
        private readonly Language language;
        /// <summary>
        /// Passed on to the example helper; the language editor passes true here.
        /// </summary>
        private readonly bool allowEmptyPattern;

        public EditCustomDateFormatForm(Func<string> getter, Action<string> setter, Language language,
            bool allowEmptyPattern = false)
        {
            this.getter = getter;
            this.setter = setter;
            this.language = language;
            this.allowEmptyPattern = allowEmptyPattern;
        }

        public override LocalizableString Title => "Date Format Symbols";

        public override void CollectControls(IGroup group, IUIFrameworkForm uiForm)
        {
            group.AddTextBox("Custom date format")
                .Get(this.getter)
                .Set(this.setter);

            // The example is read-only and is recalculated from the current getter value instead
            // of being stored, so it follows whatever the pattern box holds.
            group.AddTextBox("Format example")
                .Get(() => DateTimeFormatHelper.GetDateExample(this.getter(), this.language, this.allowEmptyPattern))
                .Editable(false);

            // Every instance shows the same static symbol table, which the grid only reads.
            group.AddGrid(
                    "Format symbols",
                    () => EditCustomDateFormatForm.symbolInfos,
                    this.InitGrid,
                    400
                )
                .ShowLabel(true)
                .Resizable(true)
                .Target(Target.FormExtraWide);
        }

        private void InitGrid(IEtoGridConfig<SymbolInfo> config)
        {
            // The add button is the grid's default button and stays disabled, with a prompt, while
            // no row is selected.
            config.AddToolCustomManyButton(
                    "Add selected symbol",
                    this.OnAppendSymbolAction,
                    EtoIcons.Add
                )
                .DefaultButton(true)
                .Enabled(symbols => Result.Conditional(symbols.Any(), "please select a symbol"));

            config.AddTextColumn("Symbol", 1, s => s.symbol).Bold(_ => true);
            config.AddTextColumn("Example", 2, s => s.example);
            config.AddTextColumn("Description", 5, s => s.description);
        }

        /// <summary>
        /// Appends only the first selected symbol, separated by one space unless the pattern is
        /// empty: pattern "yyyy" plus a selected "MM" becomes "yyyy MM", while an empty pattern
        /// plus "MM" becomes just "MM".
        /// </summary>
        private void OnAppendSymbolAction(IList<SymbolInfo> symbols)
        {
            // Repeats the button's enabled check so that an empty selection does nothing instead
            // of failing in First().
            if (!symbols.Any())
            {
                return;
            }

            var currentPattern = this.getter();
            var toAppend = symbols.First().symbol;
            this.setter(currentPattern == "" ? toAppend : currentPattern + " " + toAppend);
        }


        /// <summary>
        /// Reference rows of symbol, sample output and description. The samples are fixed text, not
        /// produced by formatting a real date.
        /// </summary>
        private static readonly SymbolInfo[] symbolInfos =
        {
            new SymbolInfo("y", "2018", "Year"),
            new SymbolInfo("yy", "18", "Year"),
            new SymbolInfo("yyy", "2018", "Year"),
            new SymbolInfo("yyyy", "2018", "Year"),
            new SymbolInfo("M", "4", "Month"),
            new SymbolInfo("MM", "04", "Month, zero-padded to 2 digits"),
            new SymbolInfo("MMM", "Apr", "Month, abbreviated (genitive)"),
            new SymbolInfo("MMMM", "April", "Month (genitive)"),
            new SymbolInfo("L", "4", "Month"),
            new SymbolInfo("LL", "04", "Month, zero-padded to 2 digits"),
            new SymbolInfo("LLL", "Apr", "Month, abbreviated"),
            new SymbolInfo("LLLL", "April", "Month"),
            new SymbolInfo("d", "23", "Day of month"),
            new SymbolInfo("dd", "23", "Day of month, zero-padded to 2 digits"),
            new SymbolInfo("G", "AD", "Era"),
            new SymbolInfo("h", "1", "Hour (1-12)"),
            new SymbolInfo("hh", "1", "Hour (1-12), zero-padded to 2 digits"),
            new SymbolInfo("H", "13", "Hour (0-23)"),
            new SymbolInfo("HH", "13", "Hour (0-23), zero-padded to 2 digits"),
            new SymbolInfo("k", "13", "Hour (1-24)"),
            new SymbolInfo("kk", "13", "Hour (1-24), zero-padded to 2 digits"),
            new SymbolInfo("K", "1", "Hour (0-11)"),
            new SymbolInfo("KK", "1", "Hour (0-11), zero-padded to 2 digits"),
            new SymbolInfo("a", "AM", "AM or PM"),
            new SymbolInfo("m", "37", "Minute"),
            new SymbolInfo("mm", "37", "Minute, zero-padded to 2 digits"),
            new SymbolInfo("s", "56", "Second"),
            new SymbolInfo("ss", "56", "Second, zero-padded to 2 digits"),
            new SymbolInfo("S", "8", "Tenths of a second"),
            new SymbolInfo("SS", "80", "Hundredths of a second"),
            new SymbolInfo("SSS", "809", "Milliseconds"),
            new SymbolInfo("E", "1", "Day of week"),
            new SymbolInfo("EE", "01", "Day of week, zero-padded to 2 digits"),
            new SymbolInfo("EEE", "Mon", "Day of week"),
            new SymbolInfo("EEEE", "Monday", "Day of week"),
            new SymbolInfo("D", "113", "Day of year"),
            new SymbolInfo("DD", "113", "Day of year, zero-padded to 2 digits"),
            new SymbolInfo("DDD", "113", "Day of year, zero-padded to 3 digits"),
            new SymbolInfo("w", "17", "Week of year"),
            new SymbolInfo("ww", "17", "Week of year, zero-padded to 2 digits"),
            new SymbolInfo("Y", "2018", "Week year, use with w for week number formatting"),
            new SymbolInfo("YY", "18", "Week year, use with w for week number formatting"),
            new SymbolInfo("YYY", "2018", "Week year, use with w for week number formatting"),
            new SymbolInfo("YYYY", "2018", "Week year, use with w for week number formatting"),
            new SymbolInfo("z", "W. Europe Daylight Time", "Time zone"),
            new SymbolInfo("zz", "W. Europe Daylight Time", "Time zone"),
            new SymbolInfo("zzz", "W. Europe Daylight Time", "Time zone"),
            new SymbolInfo("zzzz", "W. Europe Daylight Time", "Time zone"),
            new SymbolInfo("Z", "+01:00", "Time zone offset"),
            new SymbolInfo("ZZ", "+01:00", "Time zone offset"),
            new SymbolInfo("ZZZ", "+01:00", "Time zone offset"),
            new SymbolInfo("ZZZZ", "GMT+01:00", "Time zone offset")
        };
    }

    /// <summary>
    /// Immutable row of the symbol grid; the constructor sets the read-only fields once, and the
    /// column selectors read them.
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
