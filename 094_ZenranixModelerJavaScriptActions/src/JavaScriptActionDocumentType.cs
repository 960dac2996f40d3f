/*
 * Registers JavaScript actions as a named document type. The type uses strict JavaScript naming
 * rules and the page resources category. The file also defines the identifier that names an action
 * by its module and its action name.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.JavaScriptActions
{
	[Service]
	public class JavaScriptActionDocumentType : NamedDocumentType<JavaScriptAction>
	{
		public override NameConfig NameConfig => NameConfig.JavaScriptStrict;

		public override LocalizableString Name => "JavaScript action";

		public override INamedDocumentCategory Category => DocumentTypeRegistry.PageResourcesCategory;

		public override Identifier CreateIdentifier(IModule module, string name)
		{
			// The identifier combines the module's identifier with the given name.
			return new JavaScriptActionIdentifier(module.Identifier, name);
		}
	}

    [UIName("JavaScript action")]
    public class JavaScriptActionIdentifier : NamedDocumentIdentifier<JavaScriptActionIdentifier, JavaScriptAction>
	{
		public JavaScriptActionIdentifier(Projects.ModuleIdentifier moduleIdentifier, string actionName) : base(
			moduleIdentifier, actionName)
		{
		}
	}
}
