using Zenranix.Modeler.StartFromSpreadsheet.Model;
using Zenranix.StudioPro.ExtensionsAPI.Model;
using Zenranix.StudioPro.ExtensionsAPI.Model.DomainModels;
using Zenranix.StudioPro.ExtensionsAPI.Model.Projects;
using Zenranix.StudioPro.ExtensionsAPI.Services;

namespace Zenranix.Modeler.StartFromSpreadsheet;

/// <summary>
/// Builds the parsed spreadsheet into the module's domain model: one entity per worksheet, one
/// attribute per column (enumeration columns also get an enumeration document), one association
/// per enabled association, all laid out by the EntityArranger. Later, it generates the overview
/// pages of the entities it created and puts them in the navigation.
/// </summary>
public class DomainModelGenerator
{
    private readonly IModel model;
    private readonly IModule module;
    private readonly ILogService log;
    private readonly IPageGenerationService pageGenerationService;
    private readonly INavigationManagerService navigationManagerService;
    private readonly List<IEntity> createdEntities = new();

    public DomainModelGenerator(IModel model, IModule module, ILogService log,
        IPageGenerationService pageGenerationService, INavigationManagerService navigationManagerService)
    {
        this.model = model;
        this.module = module;
        this.log = log;
        this.pageGenerationService = pageGenerationService;
        this.navigationManagerService = navigationManagerService;
    }

    public List<EntityId> CreatedEntityIds { get; } = new();

    public List<AssociationId> CreatedAssociationIds { get; } = new();

    /// <summary>
    /// Entity and enumeration names share the module's names, so a worksheet whose name is taken
    /// is renamed ("Order" becomes "Order_1"); the parsed data and its associations take the new
    /// name, so the response and the data snapshot match the model.
    /// </summary>
    public void GenerateDomainModel(SpreadsheetData data)
    {
        using var transaction = model.StartTransaction("Generate domain model from spreadsheet");

        var domainModel = module.DomainModel;
        var entities = domainModel.GetEntities().ToList();
        var takenNames = entities.Select(entity => entity.Name)
            .Concat(module.GetDocuments().Select(document => document.Name))
            .ToList();
        var uniqueNamesFinder = new UniqueNamesFinder(takenNames);
        var arranger = new EntityArranger();
        var entitiesBySheet = new Dictionary<string, IEntity>();

        foreach (var entity in data.Entities)
        {
            var sheetName = entity.Name;
            entity.Name = uniqueNamesFinder.GetUniqueName(sheetName);

            var newEntity = model.Create<IEntity>();
            newEntity.Name = entity.Name;
            newEntity.Location = entity.Location;

            var attributeIds = new List<AttributeId>();
            foreach (var attribute in entity.Attributes)
            {
                var newAttribute = model.Create<IAttribute>();
                newAttribute.Name = attribute.Name;
                newAttribute.Type = attribute.Type.ToZenranixType(model, module, uniqueNamesFinder);
                newEntity.AddAttribute(newAttribute);
                attributeIds.Add(new AttributeId(attribute.Name, Guid.Parse(newAttribute.Id)));
            }

            domainModel.AddEntity(newEntity);
            entities.Add(newEntity);
            arranger.RepositionEntity(newEntity, entities);

            entitiesBySheet[sheetName] = newEntity;
            createdEntities.Add(newEntity);
            CreatedEntityIds.Add(new EntityId(entity.Name, Guid.Parse(newEntity.Id), attributeIds));
        }

        var associationNamesFinder = new UniqueNamesFinder();
        foreach (var association in data.Associations.Where(association => association.Enabled))
        {
            if (association.Parent == null || association.Child == null
                || !entitiesBySheet.TryGetValue(association.Parent.WorkSheetName, out var parent)
                || !entitiesBySheet.TryGetValue(association.Child.WorkSheetName, out var child))
            {
                log.Warn($"Association '{association.Name}' does not join two imported worksheets and is skipped");
                continue;
            }

            association.Parent.WorkSheetName = parent.Name;
            association.Child.WorkSheetName = child.Name;
            association.Name = associationNamesFinder.GetUniqueName(
                string.IsNullOrEmpty(association.Name) ? $"{parent.Name}_{child.Name}" : association.Name);

            var newAssociation = parent.AddAssociation(child);
            newAssociation.Name = association.Name;
            CreatedAssociationIds.Add(new AssociationId(association.Name, Guid.Parse(newAssociation.Id)));
        }

        transaction.Commit();
        log.Info($"Generated {createdEntities.Count} entities and {CreatedAssociationIds.Count} associations in {module.Name}");
    }

    /// <summary>
    /// Overview pages for the entities of the last GenerateDomainModel, each added to the web
    /// navigation under its page name.
    /// </summary>
    public void GenerateOverviewPages()
    {
        using var transaction = model.StartTransaction("Generate overview pages from spreadsheet");

        var pages = pageGenerationService.GenerateOverviewPages(module, createdEntities).ToArray();
        navigationManagerService.PopulateWebNavigationWith(model, pages.Select(page => (page.Name, page)).ToArray());

        transaction.Commit();
    }
}
