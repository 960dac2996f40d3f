/*
 * Feedback categories, plus a contract for a feedback message that has a subject and details and
 * whose Send method returns a bool.
 */
using Zenranix.Common;
using Zenranix.Modeler.Analytics;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Logging;
using Zenranix.Modeler.Resources;
using Zenranix.Modeler.Settings.Api;
using Zenranix.Modeler.Storage.DbConnectors;
using Zenranix.Modeler.UI;
using Zenranix.Modeler.Utility;
using Zenranix.Version;
using Serilog.Events;

namespace Zenranix.Modeler.Main
{
    public enum FeedbackType
    {
        Issue,
        Idea,
        Question
    }

    public interface IFeedback
    {
        bool Send();

        string Subject { get; set; }

        string Details { get; set; }
    }
}
