/*
 * Developer form whose buttons each throw an InvalidOperationException by a different route. The
 * exception is thrown either directly in the click handler or inside one of the GUI thread
 * executor's Execute, ExecuteAsync and ExecuteAsyncAsTask variants. Its label says that each
 * button should lead to the unhandled exception dialog.
 */
using System;
using System.Collections.Generic;
using Zenranix.Modeler.Controls;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.UIFramework;

namespace Zenranix.Modeler.Core.View;

internal class UnhandledExceptionsTestDialog(IGuiThreadExecutor guiThreadExecutor) : DefaultFormSpec
{
    private bool LowPriority { get; set;  }

    public override string Title => "Test Unhandled Exceptions";

    public override int Width => 500;

    public override IEnumerable<ButtonSpec> GetButtons(IUIFrameworkForm form)
    {
        yield return new CloseButton(true);
    }

    public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
    {
        grp.AddLabel("Clicking any of these buttons should show the unhandled exception dialog");

        AddButton(grp, "Directly Throw an Exception", () => throw new InvalidOperationException("Oh noes!"));
        AddButton(grp, "Within Execute", () => guiThreadExecutor.Execute(() => throw new InvalidOperationException("Oh noes!")));
        AddButton(grp, "Within ExecuteAsync", () => guiThreadExecutor.ExecuteAsync(() => throw new InvalidOperationException("Oh noes!")));

        // The lambda reads LowPriority when the button is clicked, so the checkbox state at that
        // moment decides the priority passed.
        AddButton(grp, "Within ExecuteAsyncAsTask (Action)", () => guiThreadExecutor.ExecuteAsyncAsTask(() => throw new InvalidOperationException("Oh noes!"), LowPriority))
            .AddColumn(ColumnWidth.SizeToContent)
            .AddCheckBox("Low priority")
            .Get(() => LowPriority)
            .Set(b => LowPriority = b);

        AddButton(grp, "Within ExecuteAsyncAsTask (Func)", () => guiThreadExecutor.ExecuteAsyncAsTask<int>(() => throw new InvalidOperationException("Oh noes!")));
    }

    /// <summary>
    /// Each button gets its own table row, and the returned table lets a caller add more columns,
    /// as the low-priority checkbox does.
    /// </summary>
    private static TableSpec AddButton(IGroup grp, string name, Action onClick)
    {
        var t = grp.AddTable();

        t.AddColumn(ColumnWidth.SizeToContent)
            .AddButton(name, onClick)
            .Width(240);

        t.AddSpacing();

        return t;
    }
}
