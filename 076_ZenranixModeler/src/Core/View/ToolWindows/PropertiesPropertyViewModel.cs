/*
 * Forms the untyped base of every property row, exposing the property's metadata for layout and
 * the visibility flag that the view binds to. Derived types supply the value handling through
 * HasChangedValue, Commit and UndoChanges.
 */
using Zenranix.Modeler.Controls.ViewModels;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.UIFramework.Properties;

namespace Zenranix.Modeler.Core.View.ToolWindows
{
	public abstract class PropertiesPropertyViewModel : ViewModel
	{
		public abstract bool HasChangedValue { get; }
		protected IPropertyInfo PropertyInfo { get; }
		protected IPropertiesObject PropertiesObject { get; }

		private bool isVisible = true;

		public LocalizableString GroupName => PropertyInfo.GroupName;
		public PropertyCategory Category => PropertyInfo.Category;
		/// <summary>
		/// A property is read-only when it is not editable or has no setter, and derived types may
		/// override this.
		/// </summary>
		public virtual bool IsReadOnly => !PropertyInfo.IsEditable || !PropertyInfo.HasPropertySetter;
		public PropertyKind Kind => PropertyInfo.Kind;
		public LocalizableString Name => PropertyInfo.PropertyName;

		public bool IsDefaultProperty => PropertyInfo.IsDefaultProperty;

		/// <summary>
		/// Starts true, and a change is raised through SetField so that the bound row shows or
		/// hides.
		/// </summary>
		public bool IsVisible
		{
			get => isVisible;
			set => SetField(ref isVisible, value);
		}

		/// <summary>
		/// Deconstructing the context stores both the property's metadata and the object that owns
		/// it.
		/// </summary>
		protected PropertiesPropertyViewModel(IPropertyContext propertyContext)
		{
			(PropertyInfo, PropertiesObject) = propertyContext;
		}

		public abstract void Commit();
		public abstract void UndoChanges();
	}
}
