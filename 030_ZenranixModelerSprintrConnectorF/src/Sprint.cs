using System;

namespace Zenranix.Modeler.SprintrConnector
{
    /// <summary>
    /// The current sprint of an app on the Developer Portal, with its stories.
    /// </summary>
    public class Sprint : SprintrItem
    {
        /// <summary>
        /// Stands for "the app has no current sprint".
        /// </summary>
        public static readonly Sprint NO_SPRINT = new Sprint(0, string.Empty, DateTime.MinValue);

        public Sprint(long id, string title, DateTime dueDate) : base(id, title)
        {
            DueDate = dueDate;
        }

        public DateTime DueDate { get; }
    }
}
