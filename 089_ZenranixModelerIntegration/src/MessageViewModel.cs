/*
 * Base view model holding a displayable Message. Changing Message also raises a notification for
 * the derived HasMessage, which is false for null or empty text.
 */
using System;
using Zenranix.Modeler.Controls.ViewModels;

namespace Zenranix.Modeler.Integration
{
    public class MessageViewModel: ViewModel
    {
        protected string message;

        public string Message
        {
            get { return message; }
            set
            {
                if (SetField(ref message, value))
                {
                    OnPropertyChanged("HasMessage");
                }
            }
        }

        public bool HasMessage => !string.IsNullOrEmpty(message);

        /// <summary>
        /// By default the action runs immediately on the calling thread. Owners can replace it to
        /// marshal work to the UI thread, but only internal code can read it.
        /// </summary>
        public Action<System.Action> Dispatcher { internal get; set; } = x => x.Invoke();
    }
}
