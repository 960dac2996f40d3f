/*
 * Model object holding a service feed as both XML and JSON text, under any document object
 * container. Both strings start empty and are kept in plain backing fields.
 */
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.Integration.ODataServices.Publish;

[ModelClass("ODataPublish", "ServiceFeed", SdkName = "ODataPublish$ServiceFeed", IndependentProperties = true)]
public sealed class ServiceFeed : DocumentObject<IDocumentObject>
{
    public const string DEFAULT_XML = "";
    public const string DEFAULT_JSON = "";
    
    private string xml;
    private string json;
    
    public ServiceFeed(IDocumentObject container) : base(container)
    {
        xml = DEFAULT_XML;
        json = DEFAULT_JSON;
    }

    [ModelProperty("Xml", RetentionType.Stateless, SdkName = "xml")]
    public string Xml
    {
        get => xml;
        set => xml = value;
    }

    [ModelProperty("Json", RetentionType.Stateless, SdkName = "json")]
    public string Json
    {
        get => json;
        set => json = value;
    }
}
