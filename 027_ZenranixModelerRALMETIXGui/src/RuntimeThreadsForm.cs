/*
 * Lists the threads reported by a runtime controller in one grid and shows the stack trace of the
 * selected thread in a second grid. The thread list is fetched once when the form is shown, and
 * the form cancels itself if that fetch throws InvalidOperationException. A checkbox decides
 * whether threads whose top frame is a native park or wait call are hidden. Selecting a row stores
 * that thread's trace in a shared field and rebuilds the form so the trace grid picks it up.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Controls.Grids;
using Zenranix.Modeler.RuntimeConnector;
using Zenranix.Modeler.UIFramework;

namespace Zenranix.Modeler.RALMETIXGui
{
    public class RuntimeThreadsForm : DefaultFormSpec
    {
        private readonly IRuntimeController runtimeController;
        private IList<RuntimeThreadInfo> threads;
        private bool showInactiveThreads;
        /// <summary>
        /// Starts empty so the trace grid has rows to read before any thread is selected.
        /// </summary>
        private string[] stackTrace = new string[0];

        public RuntimeThreadsForm(IRuntimeController runtimeController)
        {
            this.runtimeController = runtimeController;
            this.threads = new List<RuntimeThreadInfo>();
        }

        public override string Title
        {
            get { return "Runtime threads"; }
        }

        public override IEnumerable<ButtonSpec> GetButtons(IUIFrameworkForm form)
        {
            yield return new CloseButton();
        }

        public override void OnShown(IUIFrameworkForm form)
        {
            base.OnShown(form);
            try
            {
                // If this throws, the form is cancelled and the list stays the empty one set in
                // the constructor.
                this.threads = this.runtimeController.GetRuntimeThreads();
                form.RebuildContents();
            } catch (InvalidOperationException)
            {
                form.Cancel();
            }
        }

        public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
        {
            GroupBoxSpec threads = grp.AddGroupBox("Threads");
            threads
                .AddCheckBox("Show inactive threads (wait/park)")
                .Get(() => this.showInactiveThreads)
                .Set(v => this.showInactiveThreads = v);
            threads
                .AddGrid("Threads",
                    () => this.showInactiveThreads ? this.threads : this.threads.Where(Active),
                    config => this.InitThreadsGrid(config, uiForm),
                    250)
                .Focused(true);
            grp.AddGroupBox("Stacktrace")
                .AddGrid("Stack trace", () => this.stackTrace, this.InitStacktraceGrid, 250)
            ;
        }

        /// <summary>
        /// A thread counts as inactive only when its top frame equals one of these two strings
        /// exactly. An empty trace makes FirstOrDefault return null, so that thread counts as
        /// active.
        /// </summary>
        private bool Active(RuntimeThreadInfo info)
        {
            string methodName = info.Stacktrace.FirstOrDefault();
            return methodName == null
                || (methodName != "sun.misc.Unsafe.park(Native Method)"
                    && methodName != "java.lang.Object.wait(Native Method)");
        }

        private void InitStacktraceGrid(IEtoGridConfig<string> config)
        {
            config.AddTextColumn("Method", 100, t => t)
                .Sortable(true);
        }

        private void InitThreadsGrid(IEtoGridConfig<RuntimeThreadInfo> config, IUIFrameworkForm form)
        {
            config.AddTextColumn("Name", 100, t => t.Name)
                .Sortable(true);
            config.SelectionChanged += infos => this.SelectionChanged(infos, form);
        }

        private void SelectionChanged(List<RuntimeThreadInfo> threadInfos, IUIFrameworkForm form)
        {
            // Any selection other than exactly one row, such as none or two threads, clears the
            // trace grid.
            this.stackTrace = threadInfos.Count == 1 ? threadInfos[0].Stacktrace : new string[0];
            form.RebuildContents();
        }
    }
}
