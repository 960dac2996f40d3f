/*
 * Adds a "Start from spreadsheet" option to the new-app starting points and, once an app has been
 * created, passes the current app, theme and web server URL to a wizard. SpreadsheetJsonParser
 * reads spreadsheet JSON into SpreadsheetData: rows, column types, associations and the
 * overview-page flag. SpreadsheetJsonCreator writes that data back out as one response object,
 * together with module name, entity ids and association ids. SnapshotCreator writes a JSON string
 * to a temp file and runs a bundled Node.js script that produces data-snapshot.zip in the app root
 * directory. EntityArranger places entities on the domain model diagram, moving each one right and
 * then onto a new row until it no longer overlaps the others.
 */
using System;
using System.ComponentModel.Composition;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using Zenranix.Modeler.StartFromSpreadsheet.Model;
using Zenranix.StudioPro.ExtensionsAPI.Model;
using Zenranix.StudioPro.ExtensionsAPI.Model.DomainModels;
using Zenranix.StudioPro.ExtensionsAPI.Model.Projects;
using Zenranix.StudioPro.ExtensionsAPI.Services;
using Zenranix.StudioPro.ExtensionsAPI.UI.StartingPoints;
using Zenranix.StudioPro.ExtensionsAPI.Drawing;
using NodeJSProcess = StartFromSpreadsheet.NodeJSProcess;
using System.Reflection;
using Zenranix.StudioPro.ExtensionsAPI.UI.Menu;
using System.Collections.Generic;
using Zenranix.StudioPro.ExtensionsAPI.Localization;
using System.Linq.Expressions;
using System.Text.Json;

namespace Zenranix.Modeler.StartFromSpreadsheet
{
    /// <summary>
    /// Exported through MEF as a NewAppStartingPointExtension so the host can discover it; the
    /// wizard comes in through the importing constructor.
    /// </summary>
    [Export(typeof(NewAppStartingPointExtension))]
    public class StartFromSpreadsheetExtension : NewAppStartingPointExtension
    {
        /// <summary>
        /// The constructor subscribes the wizard start to this delegate, and
        /// GetNewAppStartingPoints hands the delegate to the view model.
        /// </summary>
        public Action AfterAppCreated { get; set; }

        [ImportingConstructor]
        public StartFromSpreadsheetExtension(StartFromSpreadsheetWizard startFromSpreadsheetWizard)
        {
            // CurrentApp, Configuration.Theme and WebServerBaseUrl are read when the handler runs,
            // not when it is subscribed; with no current app the wizard is not started.
            AfterAppCreated += () =>
            {
                if (CurrentApp == null)
                {
                    return;
                }
                startFromSpreadsheetWizard.Start(CurrentApp, Configuration.Theme, WebServerBaseUrl);
            };
        }
        
        /// <summary>
        /// Yields one starting point. Delegates are immutable, so the view model keeps the
        /// AfterAppCreated value from the moment of this call; handlers added later are not
        /// included.
        /// </summary>
        public override IEnumerable<NewAppStartingPointViewModel> GetNewAppStartingPoints()
        {
            var description = "Use this starting point to generate a fully functional app based on your data. Just import a spreadsheet and we'll do the rest for you.".LocalizeWith("Zenranix.Modeler.StartFromSpreadsheet.App");
            var detailedDescription = "Generate a fully functional app based on your own data".LocalizeWith("Zenranix.Modeler.StartFromSpreadsheet.App");
            // Both images are identified by a resource name together with the assembly that
            // contains this class.
            var thumbnail =new StudioProImage(
                "Zenranix.Modeler.StartFromSpreadsheet.StudioProResources.AppFromSpreadsheetThumbnail.png",
                Assembly.GetAssembly(typeof(StartFromSpreadsheetExtension)));
            var screenshot =new StudioProImage(
                "Zenranix.Modeler.StartFromSpreadsheet.StudioProResources.AppFromSpreadsheetScreenshot.png",
                Assembly.GetAssembly(typeof(StartFromSpreadsheetExtension)));
            yield return new NewAppStartingPointViewModel(
                name: "Start from spreadsheet",
                description: description,
                subtitle: detailedDescription,
                identifier: "start-from-spreadsheet",
                thumbnail: thumbnail,
                screenshot: screenshot,
                afterAppCreated: AfterAppCreated);
        }
    }

    /// <summary>
    /// Turns the spreadsheet JSON string given to the constructor into a SpreadsheetData object.
    /// </summary>
    public class SpreadsheetJsonParser
    {
        private readonly string _input;

        public SpreadsheetJsonParser(string input)
        {
            _input = input;
        }

        /// <summary>
        /// Top-level sections are matched by name, and other names are ignored. workBookData must
        /// come before workBookColumnTypes in the input, because type parsing looks up entities
        /// that data parsing has already created. Associations come from a second, typed
        /// deserialization of the same string, and a missing list becomes an empty array.
        /// </summary>
        public SpreadsheetData Parse()
        {
            // The using declaration disposes the parsed document when the method returns;
            // malformed JSON throws here.
            using var document = JsonDocument.Parse(_input);
            var result = new SpreadsheetData();
            foreach (var section in document.RootElement.EnumerateObject())
            {
                if (section.Name == "workBookData")
                {
                    ParseDataSection(section.Value, result);
                }
                if (section.Name == "workBookColumnTypes")
                {
                    ParseTypeSection(section.Value, result);
                }
                if (section.Name == "generateOverviewPages")
                {
                    // GetBoolean throws unless the value is JSON true or false.
                    result.GenerateOverviewPages = section.Value.GetBoolean();
                }
            }

            // throw if any attribute type is missing or misspelled
            AssertValidAttributeTypes(result);

            // The camel-case policy lets a JSON "associations" property bind to the Associations
            // property.
            var options = new JsonSerializerOptions {PropertyNamingPolicy = JsonNamingPolicy.CamelCase};
            var doc = JsonSerializer.Deserialize<Document>(_input, options);
            if (doc?.Associations != null)
            {
                result.Associations = doc.Associations;
            }
            else
            {
                result.Associations = Array.Empty<Association>();
            }
            
            
            return result;
        }

        /// <summary>
        /// Each property name becomes an entity name, and its value is an array of row objects. The
        /// raw array is kept on the entity next to the attributes taken from it.
        /// </summary>
        private void ParseDataSection(System.Text.Json.JsonElement elValue, SpreadsheetData result)
        {
            foreach (var obj in elValue.EnumerateObject())
            {
                var attributes = ParseAttributes(obj.Value);
                var jsonObject = JsonSerializer.Deserialize<JsonArray>(obj.Value);
                result.Entities.Add(new Entity(obj.Name, attributes, jsonObject));
            }
        }

        private IEnumerable<Model.Attribute> ParseAttributes(JsonElement elValue)
        {
            // Attribute names come only from the keys of the first row, so a key that appears only
            // in later rows is not an attribute. An empty array makes First throw. For example,
            // [{"Name":"A","Age":3}] gives attributes Name and Age.
            return elValue.EnumerateArray().First().EnumerateObject().Select(o => new Model.Attribute(o.Name))
                .ToArray();
        }

        private void ParseTypeSection(System.Text.Json.JsonElement elValue, SpreadsheetData result)
        {
            foreach (var obj in elValue.EnumerateObject())
            {
                // Single throws if there is no entity of this name or more than one.
                var entity = result.Entities.Single(entity => entity.Name == obj.Name);
                entity.WorkBookColumnTypes = JsonSerializer.Deserialize<JsonArray>(obj.Value);

                // Column types are matched to attributes by position. The type array must
                // therefore follow the key order of the first data row. An extra type makes
                // ElementAt throw, and a missing type leaves Type null, which
                // AssertValidAttributeTypes later reports.
                int i = 0;
                foreach (var attrFieldsElem in obj.Value.EnumerateArray())
                {
                    var attrFields = attrFieldsElem.EnumerateObject();
                    var attribute = entity.Attributes.ElementAt(i);

                    // Each type entry needs exactly one "type" field, otherwise Single throws.
                    // GetString returns null for JSON null, which the next check handles, and
                    // throws for non-string values.
                    var typeName = attrFields.Single(field => field.Name == "type").Value.GetString();
                    if (typeName == null)
                    {
                        throw new InvalidDataException("Could not read file. Expected string value for 'type' field of attribute {0} of {1}.".LocalizeWith(attribute.Name,entity.Name));
                    }

                    Model.IAttributeType attrType;

                    // nameof gives the plain text "Enumeration", so only that exact name takes the
                    // enumeration path.
                    if (typeName == nameof(Zenranix.StudioPro.ExtensionsAPI.Model.DomainModels.AttributeType.Enumeration))
                    {
                        var enumValues = GetEnumerationValues(attrFields);
                        attrType = new EnumerationType(attribute.Name, enumValues);
                    }
                    else
                    {
                        // Any other type name is wrapped as given; it is not checked here.
                        attrType = new SimpleType(typeName);
                    }

                    attribute.Type = attrType;

                    i++;
                }
            }
        }

        /// <summary>
        /// Requires exactly one "enumerationValues" field. Each item is an object whose "caption"
        /// and "name" fields are read; a missing field or a JSON null stays an empty string, and
        /// other fields are ignored.
        /// </summary>
        private IEnumerable<EnumerationValue> GetEnumerationValues(JsonElement.ObjectEnumerator attributeFields)
        {
            var enumValues = new List<EnumerationValue>();

            var enumerationItems = attributeFields.Single(field => field.Name == "enumerationValues").Value;

            foreach (var enumField in enumerationItems.EnumerateArray())
            {
                string caption = "";
                string name = "";
                var nameAndCaption = enumField.EnumerateObject();
                foreach (var fieldEntry in nameAndCaption)
                {
                    var value = fieldEntry.Value.GetString() ?? "";
                    if (fieldEntry.Name == "caption")
                    {
                        caption = value;
                    }

                    if (fieldEntry.Name == "name")
                    {
                        name = value;
                    }
                }

                // The EnumerationValue constructor takes the caption first and the name second.
                enumValues.Add(new EnumerationValue(caption, name));
            }

            return enumValues;
        }

        /// <summary>
        /// Throws for the first entity that still has attributes without a type and lists their
        /// names, for example "Error parsing types for entity Order: Price,Qty".
        /// </summary>
        private void AssertValidAttributeTypes(SpreadsheetData result)
        {
            foreach (var entity in result.Entities)
            {
                var attributesWithoutType =
                    entity.Attributes.Where(attribute => attribute.Type == null).ToList();

                if (attributesWithoutType.Any())
                {
                    var attentionList = string.Join(",", attributesWithoutType.Select(a => a.Name));
                    throw new InvalidDataException("Error parsing types for entity {0}: {1}".LocalizeWith(entity.Name,attentionList));
                }
            }
        }
    }
    
    /// <summary>
    /// Builds the response JSON from parsed spreadsheet data plus metadata; the log service it
    /// takes is stored but not used in this class.
    /// </summary>
    public class SpreadsheetJsonCreator
    {
        private readonly SpreadsheetData spreadsheetData;
        private readonly SpreadsheetMetadata spreadsheetMetadata;
        private readonly ILogService log;

        public SpreadsheetJsonCreator(SpreadsheetData spreadsheetData, SpreadsheetMetadata spreadsheetMetadata, ILogService log)
        {
            this.spreadsheetData = spreadsheetData;
            this.spreadsheetMetadata = spreadsheetMetadata;
            this.log = log;
        }

        /// <summary>
        /// The keys are written in this order. With null options the serializer uses its defaults,
        /// and the caller owns the stream and must dispose it.
        /// </summary>
        public void CreateGenerateDomainModelResponseJson(Stream outputStream, JsonSerializerOptions jsonSerializerOptions = null)
        {
            var generateDomainModelResponse = new JsonObject
            {
                { "workBookData", WorkBookData },
                { "workBookColumnTypes", WorkBookColumnTypes },
                { "associations", Associations },
                { "moduleName", spreadsheetMetadata.ModuleName },
                { "entityIds", EntityIds },
                { "associationIds", AssociationIds }
            };
            JsonSerializer.Serialize(outputStream, generateDomainModelResponse, jsonSerializerOptions);
        }

        /// <summary>
        /// Each getter builds a new JsonObject or JsonArray on every access, one entry per entity
        /// or association.
        /// </summary>
        private JsonObject WorkBookData
        {
            get
            {
                var jsonObject = new JsonObject();
                foreach (var entity in spreadsheetData.Entities)
                {
                    jsonObject.Add(entity.Name, entity.ToJsonArray());
                }

                return jsonObject;
            }
        }

        private JsonObject WorkBookColumnTypes
        {
            get
            {
                var jsonObject = new JsonObject();
                foreach (var entity in spreadsheetData.Entities)
                {
                    jsonObject.Add(entity.Name, entity.ToWorkBookColumnTypesJsonArray());
                }

                return jsonObject;
            }
        }

        private JsonArray Associations
        {
            get
            {
                var jsonArray = new JsonArray();
                foreach (var association in spreadsheetData.Associations)
                {
                    jsonArray.Add(association.ToJsonObject());
                }

                return jsonArray;
            }
        }
        
        /// <summary>
        /// Keyed by Name, so two ids with the same name make JsonObject.Add throw.
        /// </summary>
        private JsonObject EntityIds
        {
            get
            {
                var jsonObject = new JsonObject();
                foreach (var entityId in spreadsheetMetadata.EntityIds)
                {
                    jsonObject.Add(entityId.Name, entityId.ToJsonObject());
                }

                return jsonObject;
            }
        }
        
        /// <summary>
        /// Maps each association name straight to its Id value, not to a nested object like
        /// EntityIds.
        /// </summary>
        private JsonObject AssociationIds
        {
            get
            {
                var jsonObject = new JsonObject();
                foreach (var entityId in spreadsheetMetadata.AssociationIds)
                {
                    jsonObject.Add(entityId.Name, entityId.Id);
                }

                return jsonObject;
            }
        }
    }
    
    /// <summary>
    /// Builds the data snapshot by running a Node.js script on a JSON string.
    /// </summary>
    public class SnapshotCreator
    {
        private readonly ILogService log;
        private readonly IModel model;

        public SnapshotCreator(ILogService log, IModel model)
        {
            this.log = log;
            this.model = model;
        }
        /// <summary>
        /// If the assembly directory cannot be found, a placeholder name is used, so the script
        /// path that follows points to nothing.
        /// </summary>
        private static readonly string dllDir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) ?? "CannotFindAssemblyLocation";
        private static readonly string nodeJsAppWorkingDir = Path.Combine(dllDir, "SnapshotCreator");
        private static readonly string nodeJsAppPath = Path.Combine(nodeJsAppWorkingDir, "distBundle", "snapshotCreator.min.js");
        
        private const string SNAPSHOT_FILE_NAME = "data-snapshot.zip";

        /// <summary>
        /// The JSON passes to the script through a temp file rather than the command line. The call
        /// blocks until the Node process exits.
        /// </summary>
        public void Create(string jsonString)
        {
            var tempFileName = Path.GetTempFileName();
            // Despite the variable name, this is the full path of the zip file inside the app root
            // directory.
            var projectDir = Path.Combine(model.Root.DirectoryPath, SNAPSHOT_FILE_NAME);

            log.Info("Writing spreadsheet json to temp file");

            File.WriteAllText(tempFileName, jsonString);

            log.Info("Done writing spreadsheet json to temp file");


            NodeJSProcess.ProcessRunner processRunner = new NodeJSProcess.ProcessRunner(this.log);
            // Both paths are quoted so spaces survive as single arguments. The third argument is
            // the literal "true", because bool.ToString gives "True" and is then lowered.
            var result = processRunner.RunProcessSynchronously(NodeJSProcess.NodeProcessHelpers.NodeScriptProcess(nodeJsAppPath, $"\"{tempFileName}\" \"{projectDir}\" {true.ToString().ToLowerInvariant()}", nodeJsAppWorkingDir));

            // Output is logged before the exit code is checked, so diagnostics are kept even when
            // the script fails.
            if (result.StandardError != null && result.StandardError.Trim() != "")
            {
                this.log.Error(result.StandardError);
            }
            if(result.StandardOutput != null && result.StandardOutput.Trim() != "")
            {
                this.log.Info(result.StandardOutput);
            }
            // Any nonzero exit code turns into one generic localized exception; the details are
            // only in the log.
            if (result.ExitCode != 0)
            {
                throw new Exception("Creating database from spreadsheet data failed".Localize());
            }
        }
    }

    /// <summary>
    /// Lays out entities in a grid that starts at (20,20).
    /// </summary>
    public class EntityArranger
    {
        // Step sizes    
        private const int EntityWidth = 150;
        /// <summary>
        /// The height of an entity with up to three attributes; each further attribute adds
        /// AttributeHeight.
        /// </summary>
        private const int EntityHeight = 75;
        private const int AttributeHeight = 25;
        private const int Step = 50;

        // Diagram position: pitch
        private const int HorizontalStep = 4 * Step;
        /// <summary>
        /// HorizontalStep is 200 and VerticalStep is 100 + 25 = 125.
        /// </summary>
        private const int VerticalStep = 2 * Step + (Step / 2);
        /// <summary>
        /// When an entity moves to an X of 1000 or more, it wraps back to the start column on the
        /// next row.
        /// </summary>
        private const int MaxHorizontalDistance = 1000;

        // Diagram position start point
        private Location _startingPoint;
        /// <summary>
        /// Holds where the last entity was placed, and the next call starts from there. The same
        /// arranger instance must be reused for a sequence of entities.
        /// </summary>
        private Location _currentPoint;

        public EntityArranger()
        {
            _startingPoint = new Location(20, 20);
            _currentPoint = _startingPoint; 
        }

        /// <summary>
        /// The first call places the entity at the current point and leaves out every entity with
        /// the same name from the comparison list. Recursive calls reuse that list. Starting from
        /// (20,20), a blocked entity tries X 220, 420, 620 and 820, then 1020, which wraps to
        /// (20,145).
        /// </summary>
        public void RepositionEntity(IEntity newEntity, List<IEntity> entities, List<IEntity>? entitiesCopy = null)
        {
            if(entitiesCopy == null)
            {
                // Set first entity position
                newEntity.Location = _currentPoint;

                // Remove 'new' entity from list for collision detection    
                entitiesCopy = entities.Where(e => e.Name != newEntity.Name).ToList();
            }

            if(CollisionDetected(newEntity, entitiesCopy))
            {
                var location = newEntity.Location;
                // The location is read, its X is advanced by one horizontal step, and it is
                // written back.
                location.X = newEntity.Location.X + HorizontalStep;
                newEntity.Location = location;

                if(newEntity.Location.X >= MaxHorizontalDistance)
                {
                    newEntity.Location = new Location(_startingPoint.X, newEntity.Location.Y + VerticalStep);
                }
                
                // Recursive call to check collision and adjust position
                RepositionEntity(newEntity, entities, entitiesCopy);
            }

            // Update current point for next entity
            _currentPoint = newEntity.Location;
        }

        /// <summary>
        /// An inclusive overlap test on both axes, so entities that only touch edges also count as
        /// colliding. Both entities use the same width, and height grows past three attributes; for
        /// example, five attributes give 75 + 2 × 25 = 125.
        /// </summary>
        private bool CollisionDetected(IEntity newEntity, List<IEntity> entitiesList)
        {
            foreach (var entity in entitiesList)
            {
                if ((newEntity.Location.X + EntityWidth) >= entity.Location.X)
                {
                    if (newEntity.Location.X <= entity.Location.X + EntityWidth)
                    {
                        int newEntityHeight = newEntity.GetAttributes().Count <= 3 ? EntityHeight : EntityHeight + ((newEntity.GetAttributes().Count - 3) * AttributeHeight);
                        int existingEntityHeight = entity.GetAttributes().Count <= 3 ? EntityHeight : EntityHeight + ((entity.GetAttributes().Count - 3) * AttributeHeight);

                        if ((newEntity.Location.Y + newEntityHeight) >= entity.Location.Y)
                        {
                            if (newEntity.Location.Y <= entity.Location.Y + existingEntityHeight)
                            {
                                return true;
                            }
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Exposes the start point and both pitches so callers can lay out other elements on the
        /// same grid.
        /// </summary>
        public (Location, int, int) GetSteps()
        {
            return (_startingPoint, HorizontalStep, VerticalStep);
        }
    }
}
