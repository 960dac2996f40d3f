/*
 * Carries messages both ways between .NET and the page. The page registers a JavaScript callback.
 * Messages posted before the callback exists, or while it cannot run, are queued and flushed in
 * order on registration. Messages from the page come in through PostMessage and are raised as
 * OnMessage. One lock guards the callback and the queue.
 */
using System;
using System.Collections.Generic;
using CefSharp;
using Zenranix.Common;

namespace Zenranix.Modeler.Controls.WebBrowser.Windows
{
    public class MessageBus
    {
        private readonly object messageLock = new object();
        private readonly IList<(string, object[])> queue;

        [CanBeNull]
        private IJavascriptCallback MessageHandler { get; set; }

        internal MessageBus()
        {
            queue = new List<(string, object[])>();
        }

        internal void PostMessageToBrowser(string message, object[] arguments)
        {
            lock (messageLock)
            {
                // A missing callback, or one that can no longer execute, sends the message to the
                // queue instead of losing it.
                if (MessageHandler?.CanExecute ?? false)
                {
                    MessageHandler.ExecuteAsync(message, arguments);
                }
                else
                {
                    queue.Add((message, arguments));
                }
            }
        }

        [UsedImplicitly]
        public void RegisterMessageHandler(dynamic handler)
        {
            // The page must pass an object whose handle member is a function. Anything else
            // becomes null and is rejected below.
            var messageHandler = handler.handle as IJavascriptCallback;
            lock (messageLock)
            {
                MessageHandler = messageHandler ?? throw new ArgumentException(nameof(messageHandler));
                // Queued messages are delivered in posting order before any new message, because
                // the lock is held.
                foreach (var (message, arguments) in queue)
                {
                    MessageHandler.ExecuteAsync(message, arguments);
                }

                queue.Clear();
            }
        }

        [UsedImplicitly]
        [Obsolete("This API is intended to be called from JavaScript, use PostMessageToBrowser instead.")]
        public void PostMessage(string message, string jsonData) => OnMessage?.Invoke(message, jsonData);

        /// <summary>
        /// Drops the old page's callback and any undelivered messages, so nothing reaches a page
        /// that has not registered again.
        /// </summary>
        internal void Reset()
        {
            lock (messageLock)
            {
                MessageHandler = null;
                queue.Clear();
            }
        }

        internal event Action<string, string> OnMessage;
    }
}
