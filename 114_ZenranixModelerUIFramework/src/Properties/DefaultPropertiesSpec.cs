/*
 * Base form spec that holds one element of type T for derived specs to use and adds no controls of
 * its own.
 */
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.UIFramework.Test;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.UIFramework.Properties
{
	public abstract class DefaultPropertiesSpec<T> : DefaultFormSpec
	{
		protected T Element { get; }

		protected DefaultPropertiesSpec(T element) => Element = element;

		/// <summary>
		/// The title describes the type and is not translated.
		/// </summary>
		public override string Title => Localizations.NotI18n(Description.Type(typeof(T)));

		public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
		{
		}
	}
}
