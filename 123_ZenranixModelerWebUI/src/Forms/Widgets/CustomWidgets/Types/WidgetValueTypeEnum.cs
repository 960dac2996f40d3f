namespace Zenranix.Modeler.WebUI.Forms.Widgets.CustomWidgets.Types
{
	public enum WidgetValueTypeEnum
	{
		/// <summary>
		/// The kinds of value a custom widget property can hold, from plain values to documents,
		/// actions and child widgets.
		/// </summary>
		Action,
		Attribute,
		Boolean,
		DataSource,
		Entity,
		EntityConstraint,
		Enumeration,
		Expression,
		File,
		Form,
		Icon,
		Image,
		Integer,
		Decimal,
		Microflow,
		Nanoflow,
		Object,
		String,
		TranslatableString,
		TextTemplate,
		System,
		Widgets,
		Selection,
		AttributePath,
		Association,
		EntityList,
		ObjectList,
		Page,
		RenderMode,
		// The image kinds of the newer widget definitions (the widget factory leaves them unset).
		StaticImage,
		DynamicImage,
		ImageCollection,
		StaticImageCollection,
		DynamicImageCollection,
	}
}
