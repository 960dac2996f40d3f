/*
 * Declares the Logic Bot notification contract. The two Display methods rebuild the action buttons
 * for an editor change or a switch change, show the notification and return those buttons. The
 * getters give title, content and link for the current buttons, and SetToggleButton sets the
 * anchor.
 */
using System.Collections.Generic;
using Zenranix.Modeler.ObleVio.LogicBot.AssistSwitch;
using Zenranix.Modeler.ObleVio.LogicBot.View.Toolbar;
using Zenranix.Modeler.Utility.NotificationWindows;

namespace Zenranix.Modeler.ObleVio.LogicBot.View.Notifications
{
    public interface ILogicBotNotificationProvider
    {
        IEnumerable<NotificationButton> DisplayNotificationOnActiveEditorChanged();
    
        IEnumerable<NotificationButton> DisplayNotificationOnAssistSwitchStatusChanged(SwitchStatus switchStatus, bool stateIsChangedByUserState);

        bool NotificationHasCloseButton();

        void SetToggleButton(ToggleStripButton toggleStripButton);

        string GetLinkText();

        string GetUri();

        string GetTitle();

        string GetContent();
    }
}
