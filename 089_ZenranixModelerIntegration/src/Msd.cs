/*
 * Holds the service definition that a consumed app service reads: its version, metadata, domain
 * model, enumerations, the raw WSDL text and the compiled description of that text. Each part is
 * created with this object as its container. Derived properties fill gaps in the metadata with
 * defaults: a de-camel-cased name for the caption, a stock icon, "(no description)", and
 * HeaderAuthentication.None when the stored text does not parse. GetAppServiceActions turns each
 * metadata microflow into an action through GetReturnType and GetAppServiceActionParameters. Those
 * members and LocationConstantId cast the container to ConsumedAppService, so they need a
 * container of that type.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Constants;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Enumerations;
using Zenranix.Modeler.Images;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Theming;
using Newtonsoft.Json;

namespace Zenranix.Modeler.Integration
{

  /// <summary>
  /// A Microflow Service Definition which the modeler uses to present all information and which the runtime uses to execute the Microflow.
  /// </summary>
  [ModelClass("AppServices", "Msd")]
  [JsonObject(MemberSerialization.OptIn)]
  public class Msd : DocumentObject<IDocumentObject>
  {
    /// <summary>
    /// Version that MsdBuilder stamps on newly built definitions; the parameterless and
    /// single-container constructors use 0 instead.
    /// </summary>
    public const int LATEST_VERSION = 4;

    /// <summary>
    /// Name of the first of the two String parameters that GetAppServiceActionParameters puts
    /// before a microflow's own parameters when header authentication is UsernamePassword.
    /// </summary>
    public const string USERNAME_HEADER_PARAMETER = "username";

    /// <summary>
    /// Name of the second credential parameter, added right after the username parameter.
    /// </summary>
    public const string PASSWORD_HEADER_PARAMETER = "password";

    /// <summary>
    /// Do not use, this is to be used by CDS reflection only.
    /// </summary>
    [UsedImplicitly]
    public Msd()
      : this(null) { }

    /// <summary>
    /// Chains to version 0; MsdBuilder passes LATEST_VERSION explicitly through the two-argument
    /// constructor.
    /// </summary>
    public Msd(IDocumentObject container)
      : this(container, 0)
    {
    }

    public Msd(IDocumentObject container, int versionNumber)
      : base(container)
    {
      // Every part starts non-null and owned by this object, so a fresh instance can already
      // answer Caption, Description or GetAppServiceActions; MsdBuilder replaces most of these
      // instances afterwards.
      Version = new MsdVersion(this, versionNumber);
      Metadata = new MsdMetadata(this);
      DomainModel = new MsdDomainModel(this);
      Enumerations = new MsdEnumerationContainer(this);
      WsdlDescription = new WsdlDescription(this);
    }

    [ModelProperty("Version", RetentionType.Model), JsonProperty]
    public MsdVersion Version { get; set; }

    [ModelProperty("Metadata", RetentionType.Model), JsonProperty]
    public MsdMetadata Metadata { get; set; }

    [ModelProperty("DomainModel", RetentionType.Model), JsonProperty]
    public MsdDomainModel DomainModel { get; set; }

    [ModelProperty("Enumerations", RetentionType.Model), JsonProperty]
    public MsdEnumerationContainer Enumerations { get; set; }

    [ModelProperty("WsdlString", RetentionType.Model), JsonProperty]
    public string WsdlString { get; set; }

    /// <summary>
    /// Unlike the other parts this has no JsonProperty, so opt-in JSON serialization leaves it out;
    /// MsdBuilder derives it from WsdlString.
    /// </summary>
    [ModelProperty("WsdlDescription", RetentionType.Model)]
    public IWsdlDescription WsdlDescription { get; set; }

    /// <summary>
    /// A direct cast rather than "as": any container that is not a ConsumedAppService raises
    /// InvalidCastException when this is read.
    /// </summary>
    private ConsumedAppService ConsumedAppService
    {
      get { return (ConsumedAppService) Container; }
    }

    /// <summary>
    /// The container's ID is also the seed that GetAppServiceActions and
    /// GetAppServiceActionParameters pass to GuidUtil.Create for action and parameter IDs.
    /// </summary>
    public Guid GuidBase
    {
      get { return Container.ID; }
    }

    public string Caption
    {
      get
      {
        var caption = Metadata.Caption;
        if (string.IsNullOrEmpty(caption))
        {
          // A null or empty caption falls back to the metadata Name, with camel case split into
          // words by StringUtil.DeCamelCase.
          caption = StringUtil.DeCamelCase(Metadata.Name, false);
        }

        return caption;
      }
    }

    public System.Drawing.Image Image
    {
      get
      {
        // A null result, for example from an empty ImageBase64 string, switches to the stock
        // ConsumedAppService icon.
        var image = Zenranix.Modeler.Images.ImageUtil.FromBase64String(Metadata.ImageBase64);
        if (image == null)
        {
          image = Icons.ConsumedAppService;
        }

        return image;
      }
    }

    public Eto.Drawing.Image EtoImage
    {
        get 
        {
            // Same fallback as Image, but for the Eto toolkit: a null decode result yields the
            // themed ConsumedAppService icon.
            return Zenranix.Modeler.Images.EtoImageUtil.FromBase64String(this.Metadata.ImageBase64) ?? Zenranix.Modeler.Theming.EtoIcons.ConsumedAppService;
        }
    }

    public string Description
    {
      get
      {
        var description = Metadata.Description;
        if (string.IsNullOrEmpty(description))
        {
          description = "(no description)";
        }

        return description;
      }
    }

    public ConstantIdentifier LocationConstantId
    {
      get
      {
        // Only a constant-based location has a constant id; every other location kind yields null
        // here.
        if (ConsumedAppService.AppServiceLocation != AppServiceLocationEnum.Constant)
        {
          return null;
        }

        return ConsumedAppService.LocationConstantId;
      }
    }

    public HeaderAuthentication HeaderAuthentication
    {
      get
      {
        HeaderAuthentication headerAuthentication;
        // Parses the stored enum name, for example "UsernamePassword". Null, empty or unknown text
        // falls back to None.
        if (Enum.TryParse(Metadata.HeaderAuthentication, out headerAuthentication))
        {
          return headerAuthentication;
        }

        return HeaderAuthentication.None;
      }
    }

    public string Location 
    {
      get 
      {
        // Uses the first service only. First throws InvalidOperationException when there are no
        // services, for example in the empty description that MsdBuilder returns for empty WSDL
        // text.
        return this.WsdlDescription.Services.First().Location;
      }
    }

    public List<AppServiceAction> GetAppServiceActions()
    {
      var actions = new List<AppServiceAction>();

      foreach (var mf in Metadata.Microflows)
      {
        // Each microflow becomes one action, in metadata order.
        var action = new AppServiceAction(ConsumedAppService, mf.Name);
        action.SetMicroflowId(mf);
        action.ReturnType = GetReturnType(mf);
        action.ReturnTypeCanBeEmpty = mf.ReturnTypeCanBeEmpty;
        // Must follow SetMicroflowId, because the parameter lookup matches the action's
        // MicroflowId.Name against the metadata microflows.
        var parameters = GetAppServiceActionParameters(action);
        action.SetParameters(parameters);
        action.ImageString = mf.ImageBase64;
        action.Caption = StringUtil.DeCamelCase(mf.Name, false);
        action.Description = !string.IsNullOrEmpty(mf.Description) ? mf.Description : "(no description)";
        // The ID is seeded from the container ID and the name plus "ActionID"; an action named
        // "GetOrders" gives the seed text "GetOrdersActionID".
        action.ID = GuidUtil.Create(Container.ID, action.Name + "ActionID");
        actions.Add(action);
      }

      return actions;
    }

    /// <summary>
    /// Builds the credential parameters first and then the microflow's own parameters in metadata
    /// order. When no microflow matches by name, only the credential parameters come back, or an
    /// empty list.
    /// </summary>
    internal IEnumerable<AppServiceActionParameter> GetAppServiceActionParameters(AppServiceAction appServiceAction)
    {
      var parameters = new List<AppServiceActionParameter>();

      if (HeaderAuthentication == HeaderAuthentication.UsernamePassword)
      {
        var username = new AppServiceActionParameter(appServiceAction)
        {
          Name = USERNAME_HEADER_PARAMETER,
          Type = DataType.String
        };

        var password = new AppServiceActionParameter(appServiceAction)
        {
          Name = PASSWORD_HEADER_PARAMETER,
          Type = DataType.String
        };

        parameters.Add(username);
        parameters.Add(password);
      }

      // Matches by name, so with duplicate names the first microflow wins.
      var mf = Metadata.Microflows.FirstOrDefault(m => m.Name == appServiceAction.MicroflowId.Name);
      if (mf == null)
      {
        return parameters;
      }

      foreach (var mfParam in mf.Parameters)
      {
        var actionParam = new AppServiceActionParameter(appServiceAction)
        {
          Name = mfParam.Name
        };

        actionParam.Type = GetDataType(mfParam);

        // Microflow "GetOrders" with parameter "Customer" gives the seed text
        // "GetOrders.CustomerActionParameterID".
        actionParam.ID = GuidUtil.Create(Container.ID, mf.Name + "." + mfParam.Name + "ActionParameterID");
        actionParam.CanBeEmpty = mfParam.CanBeEmpty;
        parameters.Add(actionParam);
      }

      return parameters;
    }

    /// <summary>
    /// Matches the attribute's entity and then the attribute itself by name in the MSD domain
    /// model. Returns null when either is missing, or when the attribute type is not the exact
    /// string "Enum".
    /// </summary>
    public EnumerationIdentifier GetEnumerationIdentifier(DomainModels.IAttr attribute)
    {
      var entity = attribute.Container;
      var msdEntity = DomainModel.Entities.FirstOrDefault(e => e.Name == entity.Name);
      if (msdEntity == null) 
      {
        return null;
      }

      var msdAttribute = msdEntity.Attributes.FirstOrDefault(a => a.Name == attribute.Name);
      if (msdAttribute == null || msdAttribute.AttributeType != "Enum") 
      {
        return null;
      }

      var enumName = msdAttribute.EnumerationName;
      // The enumeration name is qualified with the consumed service name as module, so service
      // "Shop" and enumeration "Status" give "Shop.Status".
      return EnumerationIdentifier.FromString(ConsumedAppService.Name + "." + enumName);
    }

    public DataType GetReturnType(MsdMicroflow msdMicroflow)
    {
      var typeSpecification = msdMicroflow.ReturnTypeSpecification;
      // Recombines the stored Kind name and its type specification, resolved within a module named
      // after the consumed service.
      return MsdUtil.GetDataType(new ModuleIdentifier(ConsumedAppService.Name), msdMicroflow.ReturnType, typeSpecification);
    }

    public DataType GetDataType(MsdMicroflowParameter msdMicroflowParameter)
    {
      var typeSpecification = msdMicroflowParameter.TypeSpecification;
      // Same resolution as GetReturnType, applied to a parameter's stored type and specification.
      return MsdUtil.GetDataType(new ModuleIdentifier(ConsumedAppService.Name), msdMicroflowParameter.Type, typeSpecification);
    }
  }
}
