/*
 * Abstract base for design property values owned by a DesignPropertyValue container. Each subclass
 * must supply a caption and a description for each DescriptionType.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.WebUI.Forms;

[ModelClass("Forms", "AbstractDesignPropertyValue", SdkName = "Pages$AbstractDesignPropertyValue")]
public abstract class AbstractDesignPropertyValue: DocumentObject<DesignPropertyValue>, IDescribable
{
	public abstract LocalizableString GetCustomDescription(DescriptionType descriptionType);
	public abstract string GetCaption();

	
	/// <summary>
	/// The container is handed straight to the DocumentObject base.
	/// </summary>
	protected AbstractDesignPropertyValue(DesignPropertyValue container) : base(container)
	{
	}
}
