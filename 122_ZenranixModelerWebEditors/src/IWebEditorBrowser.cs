using System;
using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.WebEditors.Common;

namespace Zenranix.Modeler.WebEditors
{
	/// <summary>
	/// Every browser comes from the pool. Call SetVisible so the pool knows which hidden browsers
	/// it may dispose.
	/// </summary>
	public interface IWebEditorBrowser
	{
		/// <remarks>If you subscribe with a lambda this will create a memory leak. To prevent this,
		/// store the lambda expression as a field and subscribe and unsubscribe using that field.</remarks>
		event Action OnReload;

		/// <remarks>If you subscribe with a lambda this will create a memory leak. To prevent this,
		/// store the lambda expression as a field and subscribe and unsubscribe using that field.</remarks>
		event Action<string, object[]> OnMessage;

		/// <remarks>If you subscribe with a lambda this will create a memory leak. To prevent this,
		/// store the lambda expression as a field and subscribe and unsubscribe using that field.</remarks>
		event Action<KeyEvent> OnBrowserKeyDown;

		/// <remarks>If you subscribe with a lambda this will create a memory leak. To prevent this,
		/// store the lambda expression as a field and subscribe and unsubscribe using that field.</remarks>
		event Action BrowserClosed;

		/// <summary>
		/// Null when the current drag holds no modeller data. Each call also clears the cache and
		/// tells the page the external drag has ended.
		/// </summary>
		[CanBeNull]
		object GetAndClearDragData();
		void PostMessage(string message, params object[] arguments);
		void PushUnitToBrowser(IStorageUnit unit, bool onlyPublic);
		void PushUnitsToBrowser(ISet<(IStorageUnit unit, bool onlyPublic)> units);
		/// <summary>
		/// Disposing also raises BrowserClosed, which removes the browser from the pool.
		/// </summary>
		void Dispose();
		void ShowDevTools();
		void ReloadBrowser();
		void SetVisible(bool visible);
		System.Windows.UIElement GetControl();
	}
}
