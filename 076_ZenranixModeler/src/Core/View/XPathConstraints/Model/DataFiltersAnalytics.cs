using System.Collections.Generic;
using Zenranix.Modeler.Analytics.Events;

namespace Zenranix.Modeler.Core.View.XPathConstraints.Model
{
    // Written from its only caller, XPathConstraintForm: the payloads of the data filter (XPath constraint) dialog's
    // analytics events. The form turns a model into a flat string map through JSON, so each model holds scalars only.

    /// <summary>
    /// Sent when the XPath constraint dialog opens: the editor it opens with, the length of the constraint and the data
    /// source it filters.
    /// </summary>
    public class DataFiltersOpenDialogAnalyticsModel
    {
        public string Editor { get; }
        public int ConstraintLength { get; }
        public string DataSourceId { get; }

        public DataFiltersOpenDialogAnalyticsModel(string editor, int constraintLength, string dataSourceId)
        {
            Editor = editor;
            ConstraintLength = constraintLength;
            DataSourceId = dataSourceId;
        }
    }

    /// <summary>
    /// Sent when the user switches between the builder and the XPath expression editor.
    /// </summary>
    public class DataFiltersEditorSwitchedAnalyticsModel
    {
        public string Editor { get; }
        public int ConstraintLength { get; }
        public string DataSourceId { get; }

        public DataFiltersEditorSwitchedAnalyticsModel(string editor, int constraintLength, string dataSourceId)
        {
            Editor = editor;
            ConstraintLength = constraintLength;
            DataSourceId = dataSourceId;
        }
    }

    /// <summary>
    /// Sent when the dialog closes: how ("Saved" or "Canceled"), in which editor, with the constraint's length.
    /// </summary>
    public class DataFiltersDialogClosedAnalyticsModel
    {
        public string Result { get; }
        public string Editor { get; }
        public int ConstraintLength { get; }
        public string DataSourceId { get; }

        public DataFiltersDialogClosedAnalyticsModel(string result, string editor, int constraintLength, string dataSourceId)
        {
            Result = result;
            Editor = editor;
            ConstraintLength = constraintLength;
            DataSourceId = dataSourceId;
        }
    }

    /// <summary>
    /// One data filter dialog event: its type (e.g. "DF_OPEN_DIALOG") and the fields of its model.
    /// </summary>
    public class DataFiltersAnalyticsEvent : IAnalyticsEvent
    {
        private readonly Dictionary<string, string> fields;

        public DataFiltersAnalyticsEvent(string eventType, Dictionary<string, string> fields)
        {
            EventType = eventType;
            this.fields = fields;
        }

        public string EventType { get; }

        public Dictionary<string, string> ToDictionary()
        {
            return new Dictionary<string, string>(fields);
        }
    }
}
