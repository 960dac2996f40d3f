/*
 * Report pane widget with two single-widget slots, one for parameter widgets and one for the
 * report, each held by a MaybeWidget, plus an undo-aware generate-on-load flag. Write-only
 * properties read older drop-zone storage into these slots. CollectParameters gathers data set
 * parameters from report widgets under the pane; GetParameterType and Check both unify them by
 * name. Check reports type clashes, duplicate or unused parameter widgets, and report button
 * rules. WriteWidget writes the parameter widget and then the report widget, and writes nothing of
 * its own.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DataStorage.DataSets;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.Conversion;

using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.WebUI.Forms.Exporter;
using Zenranix.Modeler.WebUI.Forms.Widgets.Reporting.GenerateButtons;
using Zenranix.Modeler.WebUI.Forms.Widgets.Reporting.Parameter;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;


using Zenranix.Modeler.WebUI.Forms.Widgets;
using Zenranix.Common;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.Reporting.ReportPanes
{
    [ModelClass("Reports", "ReportPane")]
    public class ReportPane : Widget, IWidgetContainer
    {
        /// <summary>
        /// Public so that ReportPaneForm uses the same default.
        /// </summary>
        public const bool DEFAULT_GENERATE_ON_LOAD = false;
        private readonly MaybeWidget maybeParameterWidget;
        private readonly MaybeWidget maybeReportWidget;
        private readonly UndoAware<bool> _generateOnLoad;

        [UsedImplicitly]
        public ReportPane(IWidgetContainer container) : base(container)
        {
			maybeParameterWidget = new MaybeWidget(this);
			maybeReportWidget = new MaybeWidget(this);
            _generateOnLoad = new UndoAware<bool>(this, DEFAULT_GENERATE_ON_LOAD);
        }

        /// <summary>
        /// Write-only: a stored drop zone is read in by moving its widget into the report slot. The
        /// getter returns null, so nothing is written back under this name.
        /// </summary>
        [ModelProperty("ReportWidgetsDropZone", RetentionType.WriteOnly)]
		public OldReportPaneDropZone OldReportWidgetsDropZone
        {
            get => null;
            set => StorageReportWidget = value.Widget;
        }

        /// <summary>
        /// Same as above, but the drop zone's widget goes into the parameter slot.
        /// </summary>
        [ModelProperty("ParameterDropZone", RetentionType.WriteOnly)]
        public OldReportPaneDropZone OldParameterDropZone
        {
            get => null;
            set => StorageParameterWidget = value.Widget;
        }

		/// <summary>
		/// Storage reads and writes the raw slot, while ParameterWidget reads it through
		/// MaybeWidget.
		/// </summary>
		[ModelProperty("ParameterWidget", RetentionType.Containment)]
		protected Widget StorageParameterWidget
		{
			get { return maybeParameterWidget.StorageWidget; }
			set { maybeParameterWidget.StorageWidget = value; }
		}

		public Widget ParameterWidget
		{
			get { return maybeParameterWidget.Widget; }
		}

		internal MaybeWidget MaybeParameterWidget
		{
			get { return maybeParameterWidget; }
		}

		[ModelProperty("ReportWidget", RetentionType.Containment)]
		protected Widget StorageReportWidget
		{
			get { return maybeReportWidget.StorageWidget; }
			set { maybeReportWidget.StorageWidget = value; }
		}

		public Widget ReportWidget
		{
			get { return maybeReportWidget.Widget; }
		}

		internal MaybeWidget MaybeReportWidget
		{
			get { return maybeReportWidget; }
		}

        [ModelProperty("GenerateOnLoad", RetentionType.Containment)]
        public bool GenerateOnLoad
        {
            get { return _generateOnLoad.Value; }
            set
            {
                // The change is recorded as one undoable step labelled "generate on load".
                UndoManager.PropDo(this, "generate on load", () =>
                {
                    _generateOnLoad.Value = value;
                });
            }
        }

        public override bool HasTabIndex
        {
            get
            {
                return false;
            }
        }

        public override string GetHelpPageName()
        {
            return "Report+Pane";
        }

		/// <summary>
		/// The child is passed to both slots, since the pane does not check which slot holds it.
		/// </summary>
		public void RemoveChild(IFormsElement child)
		{
			maybeParameterWidget.RemoveChild(child);
			maybeReportWidget.RemoveChild(child);
		}

		/// <summary>
		/// The container's form of the call: one widget takes the child's place.
		/// </summary>
		public void ReplaceChild(IWidget child, IEnumerable<IWidget> replacements, bool fix = true)
		{
		    // Single throws unless exactly one replacement is given.
		    ReplaceChild(child, replacements.Single());
		}

		public void ReplaceChild(IWidget child, IWidget replacement)
		{
			// As with RemoveChild, both slots are asked to do the replacement.
			maybeParameterWidget.ReplaceChild(child, replacement);
			maybeReportWidget.ReplaceChild(child, replacement);
		}

        internal List<DataSetParameter> CollectParameters()
        {
            var result = new List<DataSetParameter>();
            // Visits the widgets under the pane and appends the parameters of each IReportWidget,
            // duplicates included. The callers do the unifying.
            this.ForEachWidgetDo(widget =>
            {
                var x = widget as IReportWidget;
                if (x != null)
                {
                    result.AddRange(x.CollectParameters());
                }
            });

            return result;
        }

        internal DataType GetParameterType(string name)
        {
            List<DataSetParameter> result;
            List<UnifyParametersProblem> unifyParametersProblems;

            // Gives Unknown when unification fails or no unified parameter has this name. Example:
            // if two reports declare p with different types, unification fails and p gives
            // Unknown.
            var success = DataSetParameter.UnifyParameters(CollectParameters(), out result, out unifyParametersProblems);

            if (success)
            {
                var foundOne = result.FirstOrDefault(parameter => parameter.Name == name);
                if (foundOne != null) return foundOne.Type;
            }

            return DataType.Unknown;
        }

        public override void Check(IProblems problems)
        {
            base.Check(problems);

			maybeParameterWidget.Check(problems);
            maybeReportWidget.Check(problems);

            // Counts report buttons and gathers parameter widgets from the parameter slot only.
            var nrOfReportButtons = 0;
			var parameterWidgets = new List<ReportParameter>();
			maybeParameterWidget.ForEachWidgetDo(widget =>
			{
				if (widget is ReportButton) nrOfReportButtons++;
				if (widget is ReportParameter) parameterWidgets.Add((ReportParameter)widget);
			});

			List<DataSetParameter> parameters;
			List<UnifyParametersProblem> unifyParametersProblems;
			// Each type clash becomes one error on the pane. The widget name checks run only when
			// unification succeeds.
			var success = DataSetParameter.UnifyParameters(CollectParameters(), out parameters, out unifyParametersProblems);

			if (!success)
			{
				foreach (var unifyParametersProblem in unifyParametersProblems)
				{
					problems.LegacyAddError(
						"One report declares parameter '{0}' to be of type '{1}' and another report declares it to be of type '{2}'.",
						unifyParametersProblem.ParameterName, unifyParametersProblem.Type1, unifyParametersProblem.Type2).At(this);
				}
			}
			else
			{
				var parameterNames = new List<string>();
				foreach (var childParameterWidget in parameterWidgets)
				{
					// Widgets with an empty name skip both the duplicate check and the unused
					// check.
					if (childParameterWidget.ParameterName == "") continue;
					// Example: with two widgets for p, the duplicate error lands on the second
					// one.
					if (parameterNames.Contains(childParameterWidget.ParameterName))
					{
						problems.LegacyAddError("There is already a parameter widget for parameter '{0}'.", childParameterWidget.ParameterName).At(childParameterWidget);
					}
					else
					{
						parameterNames.Add(childParameterWidget.ParameterName);
					}

					// A widget whose name no report declares is flagged, even when it is also a
					// duplicate.
					var taken = parameters.Any(parameter => parameter.Name == childParameterWidget.ParameterName);
					if (!taken)
					{
						problems.LegacyAddError("Parameter widget with parameter '{0}' is not used by any report.", childParameterWidget.ParameterName).At(childParameterWidget);
					}
				}
			}

			// The button rules are checked in order, so at most one applies. More than one button
			// is an error. No button is an error when there are parameter widgets, and otherwise
			// when GenerateOnLoad is false. Example: no button, no parameter widgets and
			// GenerateOnLoad true passes.
			if (nrOfReportButtons > 1)
			{
				problems.LegacyAddError("There can be only one report button.").At(this);
			}
			else if (nrOfReportButtons == 0 && parameterWidgets.Count > 0)
			{
				problems.LegacyAddError("There must be a report button if there are parameters.").At(this);
            }
            else if (nrOfReportButtons == 0 && !GenerateOnLoad)
            {
                problems.LegacyAddError("There must be a report button if generate on load is 'False'.").At(this);
            }
        }

        protected override string GetClientWidgetType()
        {
            return "reporting.widget.Report";
        }

        public override void WriteWidget(IFormWriter formWriter, IExportContext context)
        {
			// The parameter widget is written before the report widget, and each one only when it
			// is not null.
			if (ParameterWidget != null)
			{
                ParameterWidget.WriteWidget(formWriter, context);
			}
			if (ReportWidget != null)
			{
				ReportWidget.WriteWidget(formWriter, context);
			}
        }

        public override bool IsLayoutWidget
        {
            get
            {
                return false;
            }
        }
    }
}
