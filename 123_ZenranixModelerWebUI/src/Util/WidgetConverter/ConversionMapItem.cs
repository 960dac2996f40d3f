/*
 * Describes one mapping entry that reads a value of type T under a target key, can check it for
 * warnings, and can be switched off per item. The overloaded constructors accept simpler getter
 * and checker shapes. They adapt these through the private static transforms into the uniform
 * delegates stored on the record, then chain to the primary constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Widgets.CustomWidgets;

namespace Zenranix.Modeler.WebUI.Util.WidgetConverter;

public record ConversionMapItem<T>
{
    /// <summary>
    /// Every other overload ends here. A missing Enabled predicate is replaced by one that returns
    /// true for any input, while a missing WarningChecker stays null.
    /// </summary>
    public ConversionMapItem(
        string TargetKey,
        Func<T, CustomWidget, object> GetValue,
        Func<T, IList<ResultWithAction>> WarningChecker = null,
        Func<T, bool> Enabled = null)
    {
        this.TargetKey = TargetKey;
        this.GetValue = GetValue;
        this.WarningChecker = WarningChecker;
        this.Enabled = Enabled ?? ((_) => true);
    }

    public string TargetKey { get; }

    public Func<T, CustomWidget, object> GetValue { get; }

    public Func<T, IList<ResultWithAction>> WarningChecker { get; }

    public Func<T, bool> Enabled { get; }

    /// <summary>
    /// Adapts a getter that needs only T to the two-argument shape by ignoring the widget. A null
    /// getter yields a delegate that returns null, not a null delegate.
    /// </summary>
    private static Func<T, CustomWidget, object> TransformGetValue(Func<T, object> getValue) =>
        (t, _) => getValue?.Invoke(t);

    /// <summary>
    /// Lifts a single-result checker into a one-element list, so a checker returning r gives [r].
    /// With no checker, the delegate returns null.
    /// </summary>
    private static Func<T, IList<TR>> TransformWarningChecker<TR>(Func<T, TR> warningChecker) =>
        (t) =>
        {
            if (warningChecker == null) return null;
            return new List<TR>
            {
                warningChecker(t)
            };
        };

    /// <summary>
    /// Wraps each Result in a ResultWithAction whose Ignore flag is false, so [a, b] becomes
    /// [ResultWithAction(a), ResultWithAction(b)]. A null checker makes the delegate return null.
    /// </summary>
    private static Func<T, IList<ResultWithAction>> TransformResult(
        Func<T, IList<Result>> warningChecker) =>
        (t) =>
        {
            return warningChecker?.Invoke(t).Select((r) => new ResultWithAction(r)).ToList();
        };

    public ConversionMapItem(
        string TargetKey,
        Func<T, object> GetValue,
        Func<T, Result> WarningChecker,
        Func<T, bool> Enabled = null) : this(
        TargetKey: TargetKey,
        GetValue: TransformGetValue(GetValue),
        WarningChecker: TransformResult(TransformWarningChecker(WarningChecker)),
        Enabled: Enabled)
    {
    }
    
    public ConversionMapItem(
        string TargetKey,
        Func<T, object> GetValue,
        Func<T, IList<Result>> WarningChecker = null,
        Func<T, bool> Enabled = null) : this(
        TargetKey: TargetKey,
        GetValue: TransformGetValue(GetValue),
        WarningChecker: TransformResult(WarningChecker),
        Enabled: Enabled)
    {
    }

    public ConversionMapItem(Func<T, Result> WarningChecker) : this(
        TargetKey: null,
        GetValue: null,
        WarningChecker: TransformResult(TransformWarningChecker(WarningChecker)))
    {
    }

    public ConversionMapItem(
        Func<T, IList<Result>> WarningChecker) : this(
        TargetKey: null,
        GetValue: null,
        WarningChecker: TransformResult(WarningChecker))
    {
    }
    
    public ConversionMapItem(Func<T, ResultWithAction> WarningChecker) : this(
        TargetKey: null,
        GetValue: null,
        WarningChecker: TransformWarningChecker(WarningChecker))
    {
    }
    
    public ConversionMapItem(
        string TargetKey,
        Func<T, object> GetValue,
        Func<T, IList<ResultWithAction>> WarningChecker) : this(
        TargetKey: TargetKey,
        GetValue: TransformGetValue(GetValue),
        WarningChecker: WarningChecker)
    {
        
    }
}
