/*
 * Has exactly two instances, Atom and JSON, because the constructor is private. Each pairs a file
 * dialog filter and a suggested file name with the generator call that produces that format's
 * service feed. GetServiceFeed runs that call.
 */
namespace Zenranix.Modeler.Integration.ODataServices.Publish;

public class ServiceDocumentType
{
    public static readonly ServiceDocumentType Atom = new(
        "XML Files (*.xml)|*.xml",
        "services.xml",
        (generator, service) => generator.ServiceFeedXml(service));
    
    public static readonly ServiceDocumentType JSON = new(
        "JSON Files (*.json)|*.json",
        "services.json",
        (generator, service) => generator.ServiceFeedJson(service));
        
    public string FileNameFilter { get; }
    public string SuggestedFileName { get; }
    private Func<IODataContractGenerator, PublishedODataService, string> GetFeedAction { get; }

    private ServiceDocumentType(
        string fileNameFilter,
        string suggestedFileName,
        Func<IODataContractGenerator, PublishedODataService, string> getFeedAction)
    {
        FileNameFilter = fileNameFilter;
        SuggestedFileName = suggestedFileName;
        GetFeedAction = getFeedAction;
    }

    public string GetServiceFeed(IODataContractGenerator generator, PublishedODataService service)
    {
        return GetFeedAction.Invoke(generator, service);
    }

}
