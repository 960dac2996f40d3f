/*
 * Read-only state for a Data Hub service list: the service view models, a rich-text message, a
 * loading flag, and separate visibility flags for the message and the list.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Controls.Messages;

namespace Zenranix.Modeler.Integration.View.DataHub
{
    internal interface IDataHubServiceListViewModel
    {
        IEnumerable<IDataHubServiceViewModel> ServiceViewModels { get; }
        RichTextMessageViewModel MessageViewModel { get; }
        bool IsLoading { get; }
        bool IsMessageVisible { get; }
        bool IsServiceListVisible { get; }
    }
}
