/*
 * Two one-time project conversions that move mapping data from older fields into the fields that
 * replace them. ConvertMappingDocuments copies each import mapping's old schema or web service
 * reference into direct fields, and attaches each export mapping's old root element as a child.
 * ConvertMappingElements sets element types, entity, association and object-handling values on
 * export object elements. It then swaps old choice children for new Choice-typed object elements
 * at the same positions. Last, it turns the old occurrence strings of import elements into numeric
 * min and max values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Integration.View;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.Integration
{
  /// <summary>
  /// Runs once per project, and the Name string identifies it among the conversions.
  /// </summary>
  public class ConvertMappingDocuments : OneTimeConversionBase
  {
    public override string Name {
      get { return "ConvertMappingDocuments"; }
    }

    public override void Convert(Core.IProject project) {
      List<ImportMapping> importMappings = project.GetAllStorageObjects<ImportMapping>().ToList();
      foreach (ImportMapping mapping in importMappings)
      {
          // The old reference is either a schema reference or a web service reference; a mapping
          // whose reference is neither type keeps its current fields.
          OldImportMappingXmlSchemaRef oldSchemaRef = mapping.OldSchemaRef as OldImportMappingXmlSchemaRef;
          if (oldSchemaRef != null)
          {
              mapping.MxXmlSchemaId = oldSchemaRef.XmlSchemaId;
              mapping.RootElementName = oldSchemaRef.XsdRootElementName;
          }
          else
          {
              OldImportMappingWebServiceRef oldWebserviceRef = mapping.OldSchemaRef as OldImportMappingWebServiceRef;
              if (oldWebserviceRef != null)
              {
                  mapping.ImportedWebServiceId = oldWebserviceRef.ImportedWebServiceId;
                  mapping.ServiceName = oldWebserviceRef.ServiceName;
                  mapping.OperationName = oldWebserviceRef.OperationName;
              }
          }
      }

      var exportMappings = project.GetAllStorageObjects<ExportMapping>().ToList();
      foreach (ExportMapping exportMapping in exportMappings) {
        var rootElement = exportMapping.OldRootMappingElement;
        // Attaches the old root element to the export mapping as a child, one per export mapping.
        exportMapping.AddChild(rootElement);
      }
    }
  }

  /// <summary>
  /// Runs once per project, and the Name string identifies it among the conversions.
  /// </summary>
  public class ConvertMappingElements : OneTimeConversionBase
  {
    public override string Name
    {
      get { return "ConvertMappingElements"; }
    }

    public override void Convert(Core.IProject project)
    {
      // This snapshot is reused by the choice pass below, so the choice replacements created there
      // never appear in it.
      var exportEntityObjMappingElements = project.GetAllStorageObjects<ExportObjectMappingElement>().ToList();
      foreach (var exportEntityObjMappingElement in exportEntityObjMappingElements)
      {
        exportEntityObjMappingElement.ElementType = ElementType.Object;
        exportEntityObjMappingElement.EntityId = exportEntityObjMappingElement.OldExportEntitySource.OldEntityId;
        exportEntityObjMappingElement.AssociationId = exportEntityObjMappingElement.OldExportEntitySource.OldAssociationId;
        // Find is the default and changes to Custom only when the copied call actually names a
        // microflow.
        exportEntityObjMappingElement.ObjectHandling = ObjectHandlingEnum.Find;
        if (exportEntityObjMappingElement.OldExportEntitySource.OldObtainObjectsMappingMicroflowCall != null)
        {
          // The copy is owned by the element itself, so the old source's call is not shared.
          exportEntityObjMappingElement.MappingMicroflowCall =
            Replicator.MakeCopy(exportEntityObjMappingElement.OldExportEntitySource.OldObtainObjectsMappingMicroflowCall, exportEntityObjMappingElement, typeof(IObjectMappingElement));
          if (exportEntityObjMappingElement.MappingMicroflowCall != null && exportEntityObjMappingElement.MappingMicroflowCall.Microflow != null)
          {
            exportEntityObjMappingElement.ObjectHandling = ObjectHandlingEnum.Custom;
          }
        }
        //as the previous 'ignore value if object not found, never used when exporting but keeping so it is backwards compatible if used on import
        exportEntityObjMappingElement.ObjectHandlingBackup = ObjectHandlingBackupEnum.Error;
        // Error is the default; only an old Ignore setting carries over as Ignore.
        if (exportEntityObjMappingElement.OldExportEntitySource.OldIfObjectNotFound == OldIfObjectNotFound.Ignore)
          exportEntityObjMappingElement.ObjectHandlingBackup = ObjectHandlingBackupEnum.Ignore;
      }

      //convert ExportChoice mapping elements
      foreach (var exportEntityObjMappingElement in exportEntityObjMappingElements)
      {
        // A copied list keeps indices fixed while choices are found; the dictionary records each
        // choice's index so its replacement lands in the same slot.
        var children = exportEntityObjMappingElement.Children.ToList();
        var replaceChildDict = new Dictionary<int, IMappingElement>(); //so choices are converted at the same place as they were before
        foreach (var objMappingElement in children)
        {
          var choiceME = objMappingElement as OldExportChoiceMappingElement;
          if (choiceME != null)
          {
            var choiceeIndex = children.IndexOf(choiceME);
            // The replacement is created in the choice's own container and copies its occurrence,
            // nillable, entity, association and handling settings.
            var exportObjME = new ExportObjectMappingElement(choiceME.Container)
                                {
                                  ElementType = ElementType.Choice,
                                  Path = choiceME.Path,
                                  MinOccurs = choiceME.MinOccurs,
                                  MaxOccurs = choiceME.MaxOccurs,
                                  Nillable = choiceME.Nillable,
                                  EntityId = choiceME.EntityId,
                                  AssociationId = choiceME.AssociationId,
                                  DbObjectHandling = choiceME.DbObjectHandling,
                                  DbObjectHandlingBackup = choiceME.DbObjectHandlingBackup
                                };
            //note: choices have an empty "path": the XML does not correspond to a node
            if (exportObjME.Path == null)
              exportObjME.Path = ((IMappingElement)exportObjME.Parent).Path;

            if (choiceME.MappingMicroflowCall != null)
            {
              exportObjME.MappingMicroflowCall = Replicator.MakeCopy(choiceME.MappingMicroflowCall, exportObjME, typeof(IObjectMappingElement));
            }

            // Each child of the old choice is copied under the new element, so the choice's
            // subtree is carried over intact.
            foreach (var mappingElement in choiceME.Children)
            {
              IMappingElement newME = Replicator.MakeCopy(mappingElement, exportObjME, typeof(IObjectMappingElement));
              exportObjME.AddChild(newME);
            }
            replaceChildDict.Add(choiceeIndex, exportObjME);
          }
        }
        //foreach choice mappingelement, replace it with it's 'equivelant'
        foreach (var replaceChild in replaceChildDict)
          exportEntityObjMappingElement.ReplaceChild(replaceChild.Key, replaceChild.Value);
      }

      // Export value elements need only their element type; their other fields are left unchanged.
      var exportEntityValMappingElements = project.GetAllStorageObjects<ExportValueMappingElement>().ToList();
      foreach (var exportEntityValMappingElement in exportEntityValMappingElements)
      {
        exportEntityValMappingElement.ElementType = ElementType.Value;
      }

      var importEntityMappingElements = project.GetAllStorageObjects<ImportObjectMappingElement>().ToList();
      foreach (var importEntityObjMappingElement in importEntityMappingElements)
      {
        // The old occurrence string becomes MinOccurs and MaxOccurs; see GetMinMaxOccurs for the
        // formats it accepts.
        Tuple<int, int> occurrence = GetMinMaxOccurs(importEntityObjMappingElement.OldOccurrence);
        importEntityObjMappingElement.MinOccurs = occurrence.Item1;
        importEntityObjMappingElement.MaxOccurs = occurrence.Item2;
      }

      var importEntityValMappingElements = project.GetAllStorageObjects<ImportValueMappingElement>().ToList();
      foreach (var importEntityValMappingElement in importEntityValMappingElements)
      {
        Tuple<int, int> occurrence = GetMinMaxOccurs(importEntityValMappingElement.OldOccurrence);
        importEntityValMappingElement.MinOccurs = occurrence.Item1;
        importEntityValMappingElement.MaxOccurs = occurrence.Item2;
      }
    }

    /// <summary>
    /// Splits on dots and drops empty pieces, so "0..1" gives (0, 1), "1..*" gives (1, -1) with -1
    /// for unbounded, and "2" gives (2, 2). Zero pieces or more than two give (0, 0). A non-numeric
    /// piece makes int.Parse throw, and a null string throws at Split.
    /// </summary>
    private Tuple<int, int> GetMinMaxOccurs(string occurrence)
    {
      var splitted = occurrence.Split('.');
      var parts = splitted.Where(c => !String.IsNullOrEmpty(c)).ToArray();
      if (parts.Length == 1)
      {
        int n = int.Parse(parts[0]);
        return Tuple.Create(n, n);
      }
      if (parts.Length == 2)
      {
        int min = int.Parse(parts[0]);
        int max = 0;
        if (parts[1] == "*")
          max = -1;
        else
          max = int.Parse(parts[1]);
        return Tuple.Create(min, max);
      }

      return Tuple.Create(0, 0);
    }
  }
}
