/*
 * Base for app store pages. It holds the owning manager, a privacy type and a control that the
 * subclass's CreateContentControl builds on first ContentControl access and that is then cached.
 * Because of that cache, back and forward show the same control again.
 */
using System.Windows.Controls;

using Zenranix.Modeler.AppStoreConnector;

namespace Zenranix.Modeler.AppStore.Windows.States
{
	public abstract class AppStoreState
	{
		private AppStoreGuiManager guiManager;
		private UserControl contentControl;
		/// <summary>
		/// Subclasses assign this in their constructors; otherwise it keeps the enum's default
		/// value.
		/// </summary>
		protected PrivacyType privacyType;

		protected abstract UserControl CreateContentControl();

		public AppStoreState(AppStoreGuiManager guiManager)
		{
			this.guiManager = guiManager;
            contentControl = null;
		}

		public AppStoreGuiManager GuiManager
		{
			get { return guiManager; }
		}

		public UserControl ContentControl
		{
			get
			{
				if (contentControl == null)
                {
                    contentControl = CreateContentControl();
                }
                return contentControl;
			}
		}

		public PrivacyType PrivacyType
		{
			get { return privacyType; }
		}

		public virtual void SetPrivacyType(PrivacyType privacyType)
		{
			this.privacyType = privacyType;
		}

        /// <summary>
        /// Derived states could override this to disable the selector; none of those shown do.
        /// </summary>
        public virtual bool EnablePrivacyType => true;
	}
}
