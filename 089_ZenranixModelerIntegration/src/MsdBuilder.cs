/*
 * Builds a fresh Msd from a VersionedService by filling each part in turn. Metadata comes first
 * (service identity, header authentication, and the operations as microflows with parameters),
 * then a domain model with adjusted positions, the WSDL text, its compiled description and the
 * enumerations the operations use. The msd field holds the definition under construction, so the
 * private builders can use it as container. Build assigns that field first, each Build call
 * replaces it, and the private helpers depend on being called from Build. BuildWsdlDescription
 * writes the WSDL to a temporary file so the injected compiler can read it through a file URI.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Enumerations;
using Zenranix.Modeler.Images;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using Newtonsoft.Json;

namespace Zenranix.Modeler.Integration
{
  /// <summary>
  /// A class that allows you to create Msd instances.
  /// </summary>
  [Utility.Service]
  public class MsdBuilder : IMsdBuilder
  {
    /// <summary>
    /// Compiler used only by BuildWsdlDescription.
    /// </summary>
    private readonly IWsdlCompiler wsdlCompiler;

    /// <summary>
    /// The definition currently being built; the private Build helpers read it as the container of
    /// their new objects.
    /// </summary>
    private Msd msd;

    /// <summary>
    /// Instantiates a new <see cref="MsdBuilder"/> with <paramref name="wsdlCompiler"/>.
    /// </summary>
    /// <param name="wsdlCompiler">The <see cref="IWsdlCompiler"/>.</param>
    public MsdBuilder([NotNull] IWsdlCompiler wsdlCompiler)
    {
      // Rejects a missing compiler at construction time instead of failing on the first Build
      // call.
      if (wsdlCompiler == null)
      {
        throw new ArgumentNullException("wsdlCompiler");
      }

      this.wsdlCompiler = wsdlCompiler;
    }

    /// <summary>
    /// Creates a <see cref="Msd"/> from an <see cref="VersionedService"/>.
    /// </summary>
    /// <param name="versionedService">The versioned service.</param>
    public Msd Build(VersionedService versionedService)
    {
      // Created with LATEST_VERSION; the metadata, domain model, WSDL description and enumeration
      // parts that the constructor made are replaced below.
      msd = new Msd(versionedService, Msd.LATEST_VERSION);
      msd.Metadata = BuildMetadata(versionedService);
      // MsdDomainModelAlgorithm supplies the entities, attributes, associations and source domain
      // models for the service.
      msd.DomainModel = BuildDomainModel(new MsdDomainModelAlgorithm(versionedService));
      msd.WsdlString = versionedService.GetWsdl();

      // Has to follow the assignments above because it needs the msd as container and its
      // WsdlString.
      msd.WsdlDescription = BuildWsdlDescription(msd, msd.WsdlString);

      // Enumerations are collected last, from the service's operations.
      var enumerations = BuildEnumerations(versionedService);
      msd.Enumerations = enumerations;

      return msd;
    }

    public IWsdlDescription BuildWsdlDescription(Msd container, string wsdl)
    {
      // Null or empty WSDL text yields an empty description without calling the compiler.
      if (string.IsNullOrEmpty(wsdl))
      {
        return new WsdlDescription(container);
      }

      // The compiler reads from a URL, so the text goes through a temporary file addressed by its
      // absolute file URI.
      var tempFile = Path.GetTempFileName();
      File.WriteAllText(tempFile, wsdl);
      IWsdlDescription result = null;
      var wsdlResult = wsdlCompiler.FromUrl(container.GetProject(), new Uri(tempFile).AbsoluteUri);
      // If compilation fails, result stays null, and Build then stores null as the
      // WsdlDescription.
      if (wsdlResult.Successful)
      {
        var compiledWsdl = wsdlResult.Value;
        result = WsdlDescriptionBuilder.BuildDescription(
          container,
          compiledWsdl,
          compiledWsdl.GetServicePortInfos()).Value;
        foreach (var wsdlEntry in result.WsdlEntries)
        {
          // Each compiled entry's Location is cleared before the description is returned.
          wsdlEntry.Location = string.Empty;
        }

      }

      // Runs after both the success and failure paths, so the temporary file is removed either
      // way.
      if (File.Exists(tempFile))
      {
        File.Delete(tempFile);
      }

      return result;
    }

    private MsdEnumerationContainer BuildEnumerations(VersionedService versionedService)
    {
      MsdEnumerationContainer container = new MsdEnumerationContainer(msd);

      // Creates one MsdEnumeration for each id collected from the operations, each resolved
      // against the versioned service.
      foreach (var enumerationId in EnumerationCollector.GetEnumerationIds(versionedService.Operations))
      {
        IEnumeration enumeration = enumerationId.Resolve(versionedService);
        var msdEnumeration = new MsdEnumeration(container, enumeration);
        container.MsdEnumerations.Add(msdEnumeration);
      }

      return container;
    }

    private MsdMetadata BuildMetadata(VersionedService versionedService)
    {
      var metadata = new MsdMetadata(msd);

      metadata.Name = versionedService.Container.Name;
      metadata.Caption = versionedService.Caption;
      // An unset image, or the system BoxPlusImage, is stored as an empty string instead of being
      // encoded.
      if (versionedService.ImageId == null || versionedService.ImageId.Equals(SystemModule.BoxPlusImage))
      {
        metadata.ImageBase64 = string.Empty;
      }
      else
      {
        metadata.ImageBase64 = ImageUtil.ToImageBase64(versionedService.ImageId, versionedService);
      }

      metadata.Description = versionedService.Description;
      metadata.Documentation = versionedService.Documentation;
      metadata.Version = versionedService.VersionNumber;

      // The service GUID comes from the container, and the version GUID from the versioned service
      // itself.
      metadata.ServiceGuid = versionedService.Container.ID.ToString();
      metadata.VersionGuid = versionedService.ID.ToString();
      metadata.SupportedProtocols = PublishedServiceBase.SupportedProtocols;
      metadata.InstanceGuid = string.Empty;
      // Stored as the enum's name so that Msd.HeaderAuthentication can parse it back.
      metadata.HeaderAuthentication = versionedService.HeaderAuthentication.ToString();
      // "R" is the RFC1123 date pattern, so the timestamp is stored as text.
      metadata.PublishDateTime = TimeProvider.Instance.Now.ToString("R");

      var microflows = new List<MsdMicroflow>();

      foreach (var operation in versionedService.Operations)
      {
        var returnTypeSpecification = MsdUtil.GetTypeSpecification(operation.ReturnType);

        var microflow = new MsdMicroflow(metadata)
        {
          Name = operation.Name,
          ReturnType = operation.ReturnType.Kind.ToString(),
          ReturnTypeSpecification = returnTypeSpecification,
          ReturnTypeCanBeEmpty = operation.ReturnTypeIsNillable,
          Documentation = operation.Documentation,
          ImageBase64 = ImageUtil.ToImageBase64(operation.ImageId, operation),
          Description = operation.Description,
        };
        microflows.Add(microflow);

        var parameters = new List<MsdMicroflowParameter>();
        foreach (var parameter in operation.Parameters)
        {
          var dataType = parameter.Type;
          var typeSpecification = MsdUtil.GetTypeSpecification(dataType);

          var param = new MsdMicroflowParameter(microflow)
          {
            Name = parameter.EntityExposedName,
            Type = dataType.Kind.ToString(),
            TypeSpecification = typeSpecification,
            CanBeEmpty = parameter.IsNillable,
          };

          parameters.Add(param);
        }

        microflow.Parameters = parameters;
      }

      metadata.Microflows = microflows;

      return metadata;
    }

    private MsdDomainModel BuildDomainModel(MsdDomainModelProvider domainModelProvider)
    {
      var domainModel = new MsdDomainModel(msd);

      foreach (var entity in domainModelProvider.GetEntities())
      {
        var msdEntity = new MsdEntity(domainModel, entity);

        foreach (var attr in domainModelProvider.GetAttributes(entity))
        {
          var msdAttr = new MsdAttribute(msdEntity, attr);
          msdEntity.Attributes.Add(msdAttr);
        }

        domainModel.Entities.Add(msdEntity);
      }

      foreach (var association in domainModelProvider.GetAssociations())
      {
        var msdAssociation = new MsdAssociation(domainModel, association);
        domainModel.Associations.Add(msdAssociation);
      }

      // Runs after all entities and associations exist, because ArrangePositions finds them by
      // name.
      ArrangePositions(domainModel, domainModelProvider);
      return domainModel;
    }

    /// <summary>
    /// Arranges the positions.
    /// </summary>
    /// <param name="msdDomainModel">The MSD domain model.</param>
    /// <param name="domainModelProvider">The domain model provider.</param>
    private void ArrangePositions(MsdDomainModel msdDomainModel, MsdDomainModelProvider domainModelProvider)
    {
      // Shifts each source domain model's entities down by a running margin and rescales
      // association Y anchors. totalHeight is never reset, so it holds the lowest bottom edge seen
      // so far. Example: the first model adds 0 and reaches totalHeight 300; the second adds 320,
      // for a margin of 320; if totalHeight then reaches 500, the third adds 520, for a margin of
      // 840.
      var domainModels = domainModelProvider.GetDomainModels();
      var msdEntities = msdDomainModel.Entities;
      var msdAssociations = msdDomainModel.Associations;
      var totalMargin = 0;
      var totalHeight = 0;
      foreach (var dm in domainModels)
      {
        var entities = domainModelProvider.GetEntities(dm);
        totalMargin += totalHeight == 0 ? totalHeight : totalHeight + 20;
        foreach (var entity in entities)
        {
          var numberOfAttributes = domainModelProvider.GetAttributes(entity).Count;
          //The location from the point of view of the metamodel
          var estimatedHeightCompact = EntityLayouter.CalculateEstimatedHeight(entity, -1);
          var estimatedHeightSurface = EntityLayouter.CalculateEstimatedHeight(entity, numberOfAttributes);

          // The bottom edge uses the height with all attributes shown.
          totalHeight = Math.Max(totalHeight, entity.Location.Y + estimatedHeightSurface);

          // MDL and metamodel have different heights -> rescale the locations
          msdEntities.First(m => m.Name == entity.Name).LocationY += totalMargin;

          // Ratio of the full height to the compact height (-1 attributes); 150 over 50 gives a
          // scale of 3. The float cast avoids integer division.
          var scale = estimatedHeightSurface / (float) estimatedHeightCompact;

          // Only the first association whose child is this entity is scaled; the same applies to
          // parents below.
          var msdAssociation = msdAssociations.FirstOrDefault(a => a.ChildEntityName == entity.Name);
          if (msdAssociation != null)
          {
            msdAssociation.ChildY = (int) (scale*msdAssociation.ChildY);
          }
          msdAssociation = msdAssociations.FirstOrDefault(a => a.ParentEntityName == entity.Name);
          if (msdAssociation != null)
          {
            msdAssociation.ParentY = (int) (scale*msdAssociation.ParentY);
          }
        }
      }
    }
  }
}
