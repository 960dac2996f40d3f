/*
 * Exposes an IFormSpec as a properties object for a property grid. It collects the spec's controls
 * into a new RootGroup with a do-nothing form stub. It then walks the tree, turning each
 * property-grid element into a property entry, categorised by the caption of the nearest enclosing
 * group box or tab page. Commit is delegated to the spec's OK handler.
 */
using Zenranix.Modeler.Utility.Forms;
using Zenranix.Modeler.Utility.Property;
using Zenranix.Modeler.Utility.UIFramework.Controls;
using Zenranix.Modeler.Utility.UIFramework.Forms;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.Utility.UIFramework.PropertyGrid
{
	public class PropertiesObjectFromFormSpec : PropertiesObject
	{
		private readonly IFormSpec formSpec;
		private readonly IUndoManagerProvider undoManagerProvider;

		public PropertiesObjectFromFormSpec(IFormSpec formSpec, IUndoManagerProvider undoManagerProvider)
		{
			this.formSpec = formSpec;
			this.undoManagerProvider = undoManagerProvider;
		}

		public IUndoManagerProvider UndoManagerProvider
		{
			get { return undoManagerProvider; }
		}

		public IFormSpec FormSpec
		{
			get { return formSpec; }
		}

		public override void CollectProperties(PropertyCollection properties)
		{
			var element = new RootGroup();
			// A null spec leaves the root empty, so no properties are added.
			if(formSpec != null)
			{
				var form = new FormStub();
				formSpec.CollectControls(element, form);
			}
			FillPropertyDescriptors(properties, element, "");
		}

		private static void FillPropertyDescriptors(PropertyCollection properties, IHasChildren element, string categoryName)
		{
			var formsElement = element as FormElement;
			// Only elements whose Target is exactly Form are skipped, together with their subtree.
			// Both still passes.
			if(formsElement != null && formsElement.Target == Target.Form)
				return;
			var descriptoredElement = element as IPropertyGridProperty;
			if(descriptoredElement != null)
			{
				var propertyInfo = descriptoredElement.ToPropertyInfo(categoryName);
				properties.AddProperty(propertyInfo);
				// If several elements claim DefaultProperty, the last one visited wins.
				if(descriptoredElement.DefaultProperty)
					properties.DefaultProperty = propertyInfo.PropertyName;
			}
			// The caption is taken after the element's own entry is added, so a group box's own
			// property stays in the outer category and only its children use its caption.
			var groupBox = element as GroupBoxSpec;
			if(groupBox != null)
				categoryName = groupBox.Caption;
			var tabPage = element as TabPageSpec;
			if(tabPage != null)
				categoryName = tabPage.Caption;
			foreach(var child in element.Children)
				FillPropertyDescriptors(properties, child, categoryName);
		}

		public override bool BeforeCommit()
		{
			return formSpec.OnOKPressed();
		}

		public override void AfterCommit()
		{
		}

		/// <summary>
		/// Satisfies both host interfaces with no-ops, so the rebuild and commit callbacks wired
		/// during collection do nothing, and validation always succeeds.
		/// </summary>
		private class FormStub : IUIFrameworkForm, IUIFrameworkControl
		{
			public void RebuildContents()
			{
			}

			#region IUIFrameworkForm Members

			public void FocusElement(object obj)
			{
			}

			public bool CommitEditAndValidate()
			{
				return true;
			}

			public void Commit()
			{
			}

			public void Cancel()
			{
			}

			#endregion
		}
	}
}
