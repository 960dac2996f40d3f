/*
 * Holds outgoing messages per channel until the page registers a listener, then sends them in
 * order through the delegate given at construction. A channel is unregistered, open or closed. An
 * open channel sends at once, a closed one drops, and an unregistered one queues until the timeout
 * expires and closes it. Neither dictionary is synchronized, so the public send and register paths
 * check for the UI thread when an application exists.
 */
using Eto.Forms;
using Zenranix.Modeler.Utility;
using System;
using System.Collections.Generic;

namespace Zenranix.Modeler.Controls.WebBrowser
{
	internal class WebBrowserMessageChannelBroker
    {
        private readonly Action<MessageInformation> messageSender;
        private readonly int channelRegistrationTimeoutInSeconds;

        private enum ChannelState
        {
            Open,
            Closed
        }

        /// <summary>
        /// createdOn is stamped when the queue is built, so the timeout runs from the first message
        /// queued for a channel, not from the latest.
        /// </summary>
        private record DatedQueue<T>(DateTime createdOn, Queue<T> queue)
        {
            public DatedQueue() : this(DateTime.Now, new()) { }
        }

        private readonly Dictionary<string, DatedQueue<MessageInformation>> messageQueuePerChannel;
        private readonly Dictionary<string, ChannelState> registeredChannels;

        public WebBrowserMessageChannelBroker(Action<MessageInformation> messageSender, int channelRegistrationTimeoutInSeconds = 60)
        {
            this.messageSender = messageSender;
            this.channelRegistrationTimeoutInSeconds = channelRegistrationTimeoutInSeconds;

            messageQueuePerChannel = new();
            registeredChannels = new();
        }

        public void RegisterChannelMessageListener(string channelName)
        {
            // Registering a channel message handler is only applicable in a UI context.
            Application.Instance?.EnsureUIThread();

            // Registering a closed channel reopens it, but its queue was already cleared on
            // closing, so nothing older is sent.
            registeredChannels[channelName] = ChannelState.Open;

            if(messageQueuePerChannel.TryGetValue(channelName, out DatedQueue<MessageInformation>? queue))
            {
                // net48's Queue<T> has no TryDequeue.
                while (queue.queue.Count > 0)
                {
                    var message = queue.queue.Dequeue();
                    messageSender(message);
                }
            }
        }

        public bool SendMessage(MessageInformation message)
        {
            // Sending a message is only applicable in a UI context.
            Application.Instance?.EnsureUIThread();

            if(registeredChannels.TryGetValue(message.channelID, out ChannelState channelState))
            {
                // A closed channel drops the message yet still returns true, so only the send that
                // trips the timeout reports false.
                if(channelState != ChannelState.Closed)
                {
                    messageSender(message);
                }
            }
            else
            {
                (DateTime createdOn, Queue<MessageInformation> queue) = DictionaryUtil.GetOrCreate(messageQueuePerChannel, message.channelID, () => new());

                // With the default 60 seconds, if a channel's first message was queued at 0 s, a
                // message at 60 s still queues and one at 61 s closes the channel. The check runs
                // only when a message arrives.
                if((DateTime.Now - createdOn).TotalSeconds > channelRegistrationTimeoutInSeconds)
                {
                    // As we didn't get a message that the listener was registered, and at least
                    // `channelRegistrationTimeoutInSeconds` seconds have passed, so close the message channel.
                    registeredChannels[message.channelID] = ChannelState.Closed;
                    queue.Clear();

                    return false; // Send error
                }

                queue.Enqueue(message);
            }

            return true; // No error
        }

        public void Reset()
        {
            registeredChannels.Clear();
            messageQueuePerChannel.Clear();
        }
    }
}
