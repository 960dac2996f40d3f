/*
 * Exposes an object named "modeler" to browser script, which reads the initial text, reports edits
 * and undo/redo, and registers a callback. Edits and undo/redo are passed on as .NET events.
 * Messages sent before the callback is registered are held as handlers on a private event and
 * sent, in subscription order, once registration fires it.
 */
using Zenranix.Common;

namespace Zenranix.Modeler.InlineEditor
{
	using System;
	using System.Linq;
	using CefSharp;
	using Utility;
	using UIFramework.WebView;

	public class InlineEditorJsObject : IJsObject
	{
		public event Action<string> ContentChangeRequest;
		private readonly string initialValue;

		public InlineEditorJsObject(string initialValue)
		{
			this.initialValue = initialValue;
			this.Name = "modeler";
		}

		[UsedImplicitly]
		public string GetInitialValue()
		{
			return this.initialValue;
		}

		[CanBeNull]
		internal IJavascriptCallback MessageHandler { get; set; }

		private event Action MessageHandlerReady;

		[UsedImplicitly]
		public void ContentChanged(string value)
		{
			this.ContentChangeRequest?.Invoke(value);
		}

		[UsedImplicitly]
		public void RegisterMessageHandler(IJavascriptCallback messageHandler)
		{
			this.MessageHandler = messageHandler;
			this.MessageHandlerReady?.Invoke();
		}

		[UsedImplicitly]
		public void OnUndoRedo()
		{
			this.AfterUndoOrRedo?.Invoke();
		}

		public event Action AfterUndoOrRedo;

		public void SendMessage(string message, params object[] messageParameters)
		{
			if (this.MessageHandler != null)
			{
				var jsParams = message.Singleton<object>()
					.Concat(messageParameters)
					.ToArray();
				this.MessageHandler.ExecuteAsync(jsParams);
			}
			else
			{
				// The variable is declared null first so the lambda can refer to itself and
				// unsubscribe after its single run.
				Action handler = null;
				handler = () =>
				{
					this.SendMessage(message, messageParameters);
					this.MessageHandlerReady -= handler;
				};
				this.MessageHandlerReady += handler;
			}
		}

		public string Name { get; }
	}
}
