/*
 * Base view for form elements that can be moved, copied and deleted. Its Origin records where the
 * view came from, and that value steers both PostInsert and the custom description. Origin starts
 * at the enum default. The toolbar item sets it to Toolbox, and ICopyable.GetCopy sets it to Copy.
 */
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.FormEditorControls;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.WebUI.Forms.Common
{
	public abstract class MoveableView<TElement> : FormsElementView<TElement>, IMoveableView, ICopyable
		where TElement : class, IFormsElement
	{
		public abstract IMoveableView GetCopy();

		protected MoveableView(IFormsContainerView container, TElement element)
			: base(container, element)
		{
			// Creators assign the real origin after construction, so code in the constructor
			// cannot depend on it.
			Origin = default(ViewOrigin);
		}

		#region IMoveableView Members

		public bool CanBeCopied()
		{
			return true;
		}

		public ViewOrigin Origin { get; set; }

		/// <summary>
		/// Raised when the view, fresh from the toolbox, has been put on the form.
		/// </summary>
		public event System.Action Created;

		public bool PostInsert()
		{
			// Copies, building blocks and default-origin views skip parameterization and the
			// Created event, and the insert still counts as successful.
			if (Origin != ViewOrigin.Toolbox)
			{
				return true;
			}

			IParameterizedView asParameterized = this as IParameterizedView;
			// If Parameterize returns false, the insert fails and Created is not raised.
			if (asParameterized != null && !asParameterized.Parameterize())
			{
				return false;
			}

			Created?.Invoke();
			return true;
		}

		public virtual IView Delete()
		{
			return ContainerView.DeleteChild(this);
		}

		public virtual bool CanBeDeleted()
		{
			return true;
		}

		#endregion

		#region IDeletable Members

		void IDeletable.Delete()
		{
			Delete();
		}

		#endregion

		#region ICopyable Members

		ICopyable ICopyable.GetCopy()
		{
			IMoveableView copy = GetCopy();
			// Marking the result as Copy makes a later PostInsert skip the toolbox-only setup.
			copy.Origin = ViewOrigin.Copy;
			return (ICopyable)copy;
		}

		#endregion

		public override string GetCustomDescription(DescriptionType descriptionType)
		{
			if (Origin == ViewOrigin.BuildingBlock)
			{
				return "Building block";
			}
			return base.GetCustomDescription(descriptionType);
		}
	}
}
