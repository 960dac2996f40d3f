/*
 * Adds CRUD operations for one entity to a published REST service, creating a new resource in the
 * constructor and appending one operation per Generate call. GET, POST and PATCH first make sure
 * an entity message definition exists, reusing one or generating it, and then reuse or generate
 * the import or export mapping tied to that definition. For every operation a microflow is
 * generated through the factory, and an operation with its path or body parameters is added to the
 * resource. New documents go to AddDocument and changed ones to ChangeDocument, so a host only
 * learns of documents if it sets those callbacks before calling a Generate method.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Utility.DIContainer;
using Zenranix.Modeler.JavaActions;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Security;
using Zenranix.Modeler.Undo;
using DIContainer = Zenranix.Modeler.Utility.DIContainer;

namespace Zenranix.Modeler.Integration.Rest
{
	/// <summary>
	/// Each instance owns exactly one resource, so calling a Generate method twice adds a second
	/// operation of that kind to the same resource.
	/// </summary>
	public class CrudRestResourceGenerator
	{
		private readonly PublishedRestService publishedRestService;
		private readonly PublishedRestServiceResource publishedRestServiceResource;
		private readonly IEntity entity;
		private readonly IMicroflowGeneratorFactory microflowGeneratorFactory;
		/// <summary>
		/// Not readonly: it stays null when no existing definition exposes the entity, and
		/// EnsureEntityMessageDefinition fills it in later.
		/// </summary>
		private EntityMessageDefinition entityMessageDefinition;

		public CrudRestResourceGenerator(PublishedRestService publishedRestService, string resourceName,
			IEntity entity, EntityMessageDefinition entityMessageDefinition,
			IMicroflowGeneratorFactory microflowGeneratorFactory)
		{
			this.publishedRestService =
				publishedRestService ?? throw new ArgumentNullException(nameof(publishedRestService));
			this.entity = entity ?? throw new ArgumentNullException(nameof(entity));
			// This call reads publishedRestService and entity, so it must stay after those two
			// assignments.
			this.entityMessageDefinition = entityMessageDefinition ?? FindEntityMessageDefinition();
			this.microflowGeneratorFactory =
				microflowGeneratorFactory ?? throw new ArgumentNullException(nameof(microflowGeneratorFactory));
			// The resource is created only after all arguments are checked, so a null argument
			// throws before the service gets a new resource.
			publishedRestServiceResource = publishedRestService.CreateResource(resourceName);
		}

		/// <summary>
		/// Optional callback for each newly created document, such as a collection, mapping or
		/// microflow. A null-conditional call means nothing is reported when it is unset.
		/// </summary>
		public Action<INamedDocument> AddDocument { get; set; }

		public Action<INamedDocument> ChangeDocument { get; set; }

		/// <summary>
		/// True when the entity inherits from the system FileDocument entity. Such entities get no
		/// import mapping and no single-object export mapping.
		/// </summary>
		private bool IsFileDocument =>
			entity.IsSpecializationOf(IdentifierUtil.Resolve(SystemModule.FileDocumentId, entity));

		private EntityMessageDefinition FindEntityMessageDefinition()
		{
			// Returns the first entity message definition, across all given collections, whose
			// exposed entity is this entity, or null if there is none.
			EntityMessageDefinition? FindInCollections(IEnumerable<MessageDefinitionCollection> collections) =>
				collections
					.SelectMany(m => m.MessageDefinitions)
					.OfType<EntityMessageDefinition>()
					.FirstOrDefault(m => m.ExposedEntity?.EntityId == entity.Identifier);

			// The service's own module is searched first. The whole project, including all module
			// types and app store modules, is searched only if that finds nothing.
			var localMessageDefinition =
				FindInCollections(publishedRestService.GetModule().GetDocuments<MessageDefinitionCollection>(false));
			return localMessageDefinition ?? FindInCollections(publishedRestService.GetProject()
				.GetDocuments<MessageDefinitionCollection>(ModuleTypeFilter.All, AppStoreModuleFilter.Both, false));
		}

		/// <summary>
		/// Ensures the message definition exists, creating one for the entity if needed. The
		/// mapping lookups below compare against its Identifier, so it has to be set before they
		/// run.
		/// </summary>
		private void EnsureEntityMessageDefinition()
		{
			if (entityMessageDefinition != null)
			{
				return;
			}

			var module = publishedRestService.GetModule();
			// Reuses the first message definition collection in the module, if there is one,
			// instead of creating a collection per entity.
			var existing = module.GetDocuments<MessageDefinitionCollection>(false).FirstOrDefault();
			var documentType = DIContainer.ServiceLocator.ObsoleteResolve<DocumentTypeRegistry>()
				.Get<MessageDefinitionCollection>();
			if (existing == null)
			{
				// The base name "Message_definitions" is passed through GetUniqueDocumentName, so
				// it cannot clash with an existing document of that type.
				var documentName = module.GetUniqueDocumentName(documentType, "Message_definitions");
				existing = new MessageDefinitionCollection(publishedRestService.Container, documentName);
				AddDocument?.Invoke(existing);
			}

			// Generation and insertion run inside one UndoManager.Do call labeled "Add message
			// definition", and the field is assigned inside it.
			UndoManager.Do(existing, "Add message definition", () =>
			{
				entityMessageDefinition = EntityMessageDefinitionGenerator.Generate(entity, existing);
				existing.MessageDefinitions.Add(entityMessageDefinition);
				ChangeDocument?.Invoke(existing);
			});
		}

		private static string DetermineParameterName(IAttr? attr,
			EntityMessageDefinition? entityMessageDefinition)
		{
			// Uses the exposed name from the message definition when the attribute is exposed
			// there, and falls back to the attribute's own name otherwise. Example: an attribute
			// Code exposed as "code" yields "code". With no definition, as in Delete on a fresh
			// generator, it yields "Code".
			var parameterName =
				entityMessageDefinition?.ExposedEntity?.Children
					.OfType<ExposedAttribute>()
					.FirstOrDefault(a => a.AttributeId == attr?.Identifier)
					?.ExposedName ?? attr?.Name;

			// The chosen name is cleaned with ReplaceInvalidChars and then turned into a path
			// part. The result is used as the {name} path segment and as the microflow parameter
			// name.
			return RestValidation.ToPathPart(parameterName.ReplaceInvalidChars(true), false, true);
		}

		/// <summary>
		/// These predicates classify the first root element of an import mapping by its
		/// ObjectHandling setting and its backup setting. POST and PATCH each pass a list of them
		/// to select which existing mappings fit.
		/// </summary>
		private static bool RootMappingWithCreate(IObjectMappingElement root)
		{
			return root.ObjectHandling == ObjectHandlingEnum.Create;
		}

		private static bool RootMappingWithFindCreate(IObjectMappingElement root)
		{
			return root.ObjectHandling == ObjectHandlingEnum.Find
			       && root.ObjectHandlingBackup == ObjectHandlingBackupEnum.Create;
		}

		private static bool RootMappingWithFindError(IObjectMappingElement root)
		{
			return root.ObjectHandling == ObjectHandlingEnum.Find
			       && root.ObjectHandlingBackup == ObjectHandlingBackupEnum.Error;
		}

		private static bool RootMappingWithFindOverride(IObjectMappingElement root)
		{
			return root.ObjectHandling == ObjectHandlingEnum.Find && root.ObjectHandlingBackupAllowOverride;
		}

		private static bool RootMappingWithCustomCreate(IObjectMappingElement root)
		{
			return root.ObjectHandling == ObjectHandlingEnum.Custom
			       && root.ObjectHandlingBackup == ObjectHandlingBackupEnum.Create;
		}

		private static bool RootMappingWithCustomError(IObjectMappingElement root)
		{
			return root.ObjectHandling == ObjectHandlingEnum.Custom
			       && root.ObjectHandlingBackup == ObjectHandlingBackupEnum.Error;
		}

		private static bool RootMappingWithCustomOverride(IObjectMappingElement root)
		{
			return root.ObjectHandling == ObjectHandlingEnum.Custom && root.ObjectHandlingBackupAllowOverride;
		}

		/// <summary>
		/// Returns null for file-document entities. Otherwise it returns the first project mapping
		/// for the same message definition and key data type whose first root element satisfies any
		/// of the given predicates, or generates one named Entity_Import.
		/// </summary>
		private IImportMapping FindOrGenerateImportMapping(IAttr? keyAttribute,
			List<Func<IObjectMappingElement, bool>> allowedRootMapping)
		{
			if (IsFileDocument)
			{
				return null;
			}

			// Without a key attribute the data type is DataType.Unknown, so only mappings with an
			// unknown parameter type can match.
			var parameterDataType = keyAttribute?.Type.GetDataType() ?? DataType.Unknown;

			var existing = publishedRestService.GetProject()
				.GetDocuments<IImportMapping>(ModuleTypeFilter.All, AppStoreModuleFilter.Both, false)
				.FirstOrDefault(d
					=> d.MessageDefinitionId == entityMessageDefinition.Identifier
					   && d.ParameterDataType == parameterDataType
					   && d.RootMappingElements.Any()
					   && allowedRootMapping.Exists(f => f.Invoke(d.RootMappingElements.First())));

			if (existing != null)
			{
				return existing;
			}

			// A generated mapping is added through AddDocument but is not checked against the
			// allowed predicates.
			var importMapping = new ImportMappingGenerator(parameterDataType, keyAttribute)
				.Generate(publishedRestService.Container,
					entity.Name + "_Import", entityMessageDefinition);
			AddDocument?.Invoke(importMapping);

			return importMapping;
		}

		/// <summary>
		/// Reuses any project export mapping for this message definition, whatever its shape. The
		/// forList flag only decides whether file documents are excluded.
		/// </summary>
		private IExportMapping FindOrGenerateExportMapping(bool forList)
		{
			if (!forList && IsFileDocument)
			{
				return null;
			}

			var existing = publishedRestService.GetProject()
				.GetDocuments<IExportMapping>(ModuleTypeFilter.All, AppStoreModuleFilter.Both, false)
				.FirstOrDefault(d => d.MessageDefinitionId == entityMessageDefinition.Identifier);
			if (existing != null)
			{
				return existing;
			}

			var exportMapping = new ExportMappingGenerator().Generate(
				publishedRestService.Container, entity.Name + "_Export", entityMessageDefinition);
			AddDocument?.Invoke(exportMapping);
			return exportMapping;
		}

		public void GenerateGetAllOperation()
		{
			EnsureEntityMessageDefinition();

			// With forList true this never returns null, so exportMapping.Identifier below is safe
			// to read without a null check.
			var exportMapping = FindOrGenerateExportMapping(true);

			var microflow = microflowGeneratorFactory
				.CreateEntityMicroflowGenerator(publishedRestServiceResource, entity, null, null,
					RestOperationStandardMethod.GetAll).Generate();
			AddDocument?.Invoke(microflow);

			var operationGet = new PublishedRestServiceOperation(publishedRestServiceResource)
			{
				HttpMethod = HttpMethod.Get,
				MicroflowId = microflow.Identifier,
				ExportMappingId = exportMapping.Identifier
			};
			publishedRestServiceResource.Operations.Add(operationGet);

			ChangeDocument?.Invoke(publishedRestService);
		}

		public void GenerateGetByKeyOperation(IAttr keyAttribute)
		{
			EnsureEntityMessageDefinition();

			// For file-document entities this is null, and the operation then gets no export
			// mapping.
			var exportMapping = FindOrGenerateExportMapping(false);

			var parameterName = DetermineParameterName(keyAttribute, entityMessageDefinition);

			var microflow = microflowGeneratorFactory.CreateEntityMicroflowGenerator(publishedRestServiceResource, entity,
				keyAttribute,
				parameterName, RestOperationStandardMethod.GetByKey).Generate();
			AddDocument?.Invoke(microflow);

			var operationGet = new PublishedRestServiceOperation(publishedRestServiceResource)
			{
				HttpMethod = HttpMethod.Get,
				Path = "{" + parameterName + "}",
				MicroflowId = microflow.Identifier,
				ExportMappingId = exportMapping?.Identifier
			};
			// The path parameter is tied to the microflow parameter of the same name that the
			// generator was given.
			var pathParameter = new RestOperationParameter(operationGet)
			{
				ParameterType = RestOperationParameterType.Path,
				Name = parameterName,
				DataType = keyAttribute.Type.GetDataType(),
				MicroflowParameterId = new MicroflowParameterIdentifier(microflow.Identifier, parameterName)
			};
			operationGet.Parameters.Add(pathParameter);
			publishedRestServiceResource.Operations.Add(operationGet);

			ChangeDocument?.Invoke(publishedRestService);
		}

		/// <summary>
		/// No EnsureEntityMessageDefinition call here, so the parameter name comes from any
		/// definition already set, or from the attribute name.
		/// </summary>
		public void GenerateDeleteOperation(IAttr keyAttribute)
		{
			var parameterName = DetermineParameterName(keyAttribute, entityMessageDefinition);

			var microflow = microflowGeneratorFactory.CreateEntityMicroflowGenerator(publishedRestServiceResource, entity,
				keyAttribute,
				parameterName, RestOperationStandardMethod.Delete).Generate();
			AddDocument?.Invoke(microflow);

			var operationDelete = new PublishedRestServiceOperation(publishedRestServiceResource)
			{
				HttpMethod = HttpMethod.Delete,
				Path = "{" + parameterName + "}",
				MicroflowId = microflow.Identifier
			};
			var parameter = new RestOperationParameter(operationDelete)
			{
				ParameterType = RestOperationParameterType.Path,
				Name = parameterName,
				DataType = keyAttribute.Type.GetDataType(),
				MicroflowParameterId = new MicroflowParameterIdentifier(microflow.Identifier, parameterName)
			};
			operationDelete.Parameters.Add(parameter);
			publishedRestServiceResource.Operations.Add(operationDelete);

			ChangeDocument?.Invoke(publishedRestService);
		}

		public void GeneratePostOperation(IAttr keyAttribute)
		{
			EnsureEntityMessageDefinition();

			var parameterName = DetermineParameterName(keyAttribute, entityMessageDefinition);

			// POST accepts mappings whose root creates objects, either directly or as the backup
			// after a failed find or custom lookup, plus mappings whose backup setting allows
			// override.
			var importAllowedRootMappings = new List<Func<IObjectMappingElement, bool>>
			{
				RootMappingWithCreate,
				RootMappingWithFindCreate,
				RootMappingWithFindOverride,
				RootMappingWithCustomCreate,
				RootMappingWithCustomOverride
			};
			var importMapping = FindOrGenerateImportMapping(keyAttribute, importAllowedRootMappings);

			var microflow = microflowGeneratorFactory.CreateEntityMicroflowGenerator(publishedRestServiceResource, entity,
				keyAttribute,
				parameterName, RestOperationStandardMethod.Post).Generate();
			AddDocument?.Invoke(microflow);

			var operationPost = new PublishedRestServiceOperation(publishedRestServiceResource)
			{
				HttpMethod = HttpMethod.Post,
				MicroflowId = microflow.Identifier,
				ImportMappingId = importMapping?.Identifier,
				Commit = CommitEnum.No
			};
			var parameter = new RestOperationParameter(operationPost)
			{
				ParameterType = RestOperationParameterType.Body,
				Name = "body",
				DataType = DataType.Object(entity),
				MicroflowParameterId = new MicroflowParameterIdentifier(microflow.Identifier, "body")
			};
			operationPost.Parameters.Add(parameter);
			publishedRestServiceResource.Operations.Add(operationPost);

			ChangeDocument?.Invoke(publishedRestService);
		}

		public void GeneratePatchOperation(IAttr keyAttribute)
		{
			EnsureEntityMessageDefinition();

			var parameterName = DetermineParameterName(keyAttribute, entityMessageDefinition);

			// PATCH accepts mappings whose root finds objects, or looks them up in a custom way,
			// and raises an error when none is found, plus mappings that allow override.
			var importAllowedRootMappings = new List<Func<IObjectMappingElement, bool>>
			{
				RootMappingWithFindError,
				RootMappingWithFindOverride,
				RootMappingWithCustomError,
				RootMappingWithCustomOverride
			};
			var importMapping = FindOrGenerateImportMapping(keyAttribute, importAllowedRootMappings);

			// The microflow is generated without the key attribute or parameter name, so the path
			// parameter below carries no MicroflowParameterId.
			var microflow = microflowGeneratorFactory.CreateEntityMicroflowGenerator(publishedRestServiceResource, entity,
				null, null,
				RestOperationStandardMethod.Patch).Generate();
			AddDocument?.Invoke(microflow);

			var operationPatch = new PublishedRestServiceOperation(publishedRestServiceResource)
			{
				HttpMethod = HttpMethod.Patch,
				Path = "{" + parameterName + "}",
				MicroflowId = microflow.Identifier,
				ImportMappingId = importMapping?.Identifier,
				ObjectHandlingBackup = ObjectHandlingBackupEnum.Error,
				Commit = CommitEnum.No
			};
			var pathParameter = new RestOperationParameter(operationPatch)
			{
				ParameterType = RestOperationParameterType.Path,
				Name = parameterName,
				DataType = keyAttribute.Type.GetDataType()
			};
			var bodyParameter = new RestOperationParameter(operationPatch)
			{
				ParameterType = RestOperationParameterType.Body,
				Name = "body",
				DataType = DataType.Object(entity),
				MicroflowParameterId = new MicroflowParameterIdentifier(microflow.Identifier, "body")
			};
			operationPatch.Parameters.Add(pathParameter);
			operationPatch.Parameters.Add(bodyParameter);
			publishedRestServiceResource.Operations.Add(operationPatch);

			ChangeDocument?.Invoke(publishedRestService);
		}
	}
}
