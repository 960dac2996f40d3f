using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using Castle.DynamicProxy;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.TransactionService;
using Zenranix.Modeler.Utility.Undo;
using Zenranix.StudioPro.ExtensionsAPI.UI;
using Zenranix.StudioPro.ExtensionsAPI.Model;
using Zenranix.StudioPro.ExtensionsAPI.Model.Projects;
using ApiDataTypes = Zenranix.StudioPro.ExtensionsAPI.Model.DataTypes;
using ApiExpression = Zenranix.Modeler.Extensibility.Services.MicroflowExpressionService.MicroflowExpression;

namespace Zenranix.Modeler.Extensibility.Model
{
    /// <summary>
    /// The Extensions API's model of one app, over the IDE's project. Each model object an extension
    /// reaches is given as the API interface of its model class (by the class's SDK name:
    /// "BusinessEvents$BusinessEventService" is the API's Model.BusinessEvents.IBusinessEventService),
    /// whose members read the model property of the same SDK name (ServiceName reads "serviceName",
    /// GetChannels() reads "channels"). Changes write through to the model object (in the deployment's copy of the app, to
    /// its copy there: see CopyBeforeChange): a setter sets
    /// the property it reads (a name is renamed as the IDE renames it), AddX/InsertX/RemoveX change
    /// the list property of X's plural (through the IDE's own "...InTransaction" method where it has
    /// one, as folders do for documents), and any other method calls the model object's method of
    /// that name. Create makes the model class of the API interface's SDK name, Copy copies through
    /// the storage's copy, and every change runs inside a transaction: a global transaction of the
    /// IDE (undoable in each document it changed) together with a model transaction (which saves
    /// the units it added).
    /// </summary>
    public class ExtensionModel : IModel
    {
        private const string ApiModelNamespace = "Zenranix.StudioPro.ExtensionsAPI.Model.";

        private static readonly ProxyGenerator Generator = new ProxyGenerator();
        private static readonly Assembly ExtensionsApiAssembly = typeof(IModel).Assembly;

        private readonly ConditionalWeakTable<object, object> proxies = new ConditionalWeakTable<object, object>();

        /// <param name="saveChanges">Whether a committed transaction saves the units it added and removed: not
        /// for the deployment's copy of the app, which the deployment writes out itself.</param>
        public ExtensionModel(Core.IProject project, bool saveChanges = true)
        {
            Project = project;
            SaveChanges = saveChanges;
        }

        public bool SaveChanges { get; }

        public Core.IProject Project { get; }

        public IProject Root => (IProject)Wrap(Project, typeof(IProject));

        public T Create<T>() where T : class
        {
            var sdkName = typeof(T).Namespace.Substring(ApiModelNamespace.Length) + "$" + typeof(T).Name.Substring(1);
            var modelClass = Database.TypeCache.GetAllTypes().FirstOrDefault(type => !type.Type.IsAbstract && (type.Attribute as ModelClassAttribute)?.SdkName == sdkName)
                ?? throw new NotSupportedException($"The IDE has no model class for extensions' {typeof(T).Name}.");
            // A model object is made as the storage makes it, here without its container yet.
            var original = Invoke(() => modelClass.Type.GetConstructors(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .Any(c => c.GetParameters().Length == 1 && typeof(IStorageObject).IsAssignableFrom(c.GetParameters()[0].ParameterType))
                ? modelClass.CreateInstance(null, typeof(IStorageObject))
                : modelClass.CreateInstance(null, null));
            own.Add(original);
            return (T)Wrap(original, typeof(T));
        }

        public T Copy<T>(T structure) where T : class =>
            (T)Wrap(StorageUtil.MakeCopy((IStorageObject)OriginalOf((IStructure)structure), null, typeof(IStorageObject)), typeof(T));

        public ITransaction StartTransaction(string description) => new Transaction(this, description);

        /// <summary>
        /// The app's objects that a change reached, and their copies in the deployment's copy of the app; the objects
        /// of that copy alone (the copies, and what Create made).
        /// </summary>
        private readonly Dictionary<IStorageObject, IStorageObject> copies = new Storage.Operations.PointerEqualDictionary();

        private readonly HashSet<object> own = new HashSet<object>(new Storage.Operations.PointerEqualityComparer<object>());

        /// <summary>
        /// The model object as it stands in this model: its copy, once a change reached it.
        /// </summary>
        private object Current(object original) => original is IStorageObject storageObject && copies.TryGetValue(storageObject, out var copy) ? copy : original;

        /// <summary>
        /// Before a change of the model object: in the deployment's copy of the app (changes not saved), which shares
        /// the app's units (073 ShallowCloneProject), the unit it is in and each container of that unit up to the copy of
        /// the app are replaced there by copies of their own (ProjectStructureManager.ReplaceUnit, under the deployment's
        /// override): a folder or module shallow, as the copy of the app is made, any other unit deep, with its IDs.
        /// </summary>
        private void CopyBeforeChange(object original)
        {
            if (!SaveChanges)
            {
                CopyIn(original as IStorageUnit ?? (original as Common.IDocumentObject)?.GetDocument() as IStorageUnit);
            }
        }

        private IStorageUnit CopyIn(IStorageUnit unit)
        {
            if (unit is Core.IProject)
            {
                return Project;
            }

            if (unit == null || own.Contains(unit) || copies.ContainsKey(unit))
            {
                return (IStorageUnit)Current(unit);
            }

            var container = CopyIn(unit.StorageContainer);
            if (container == null)
            {
                return unit;
            }

            Dictionary<IStorageObject, IStorageObject> mapping = new Storage.Operations.PointerEqualDictionary();
            var copy = unit is Projects.FolderBase
                ? Projects.ProjectStructureManager.MakeShallowClone(unit, container, typeof(IStorageObject))
                : StorageUtil.MakeClone(unit, container, typeof(IStorageObject), out mapping);
            Projects.ProjectStructureManager.ReplaceUnit(container, unit, copy);
            mapping[unit] = copy;
            foreach (var pair in mapping)
            {
                copies[pair.Key] = pair.Value;
                own.Add(pair.Value);
            }

            return copy;
        }

        /// <summary>
        /// The IDE's model object that a change of a structure of this model goes to (see CopyBeforeChange).
        /// </summary>
        public static object OriginalToChange(IStructure structure)
        {
            var interceptor = InterceptorOf(structure);
            interceptor.Model.CopyBeforeChange(interceptor.Original);
            return interceptor.Original;
        }

        /// <summary>
        /// Hands each UI extension of an app this model of it, as its CurrentApp (none when no app is given: it closed).
        /// </summary>
        public static void HandTo(Core.IProject project, IEnumerable<object> extensions)
        {
            var model = project == null ? null : new ExtensionModel(project);
            foreach (var extension in extensions.OfType<UIExtensionBase>())
            {
                extension.currentApp = model;
            }
        }

        /// <summary>
        /// The transactions extensions have started and not ended, over every model of the app.
        /// </summary>
        private static int openTransactions;

        private static GlobalTransactionManager GlobalTransactions => (GlobalTransactionManager)Utility.DIContainer.ServiceLocator.ObsoleteResolve<Undo.IGlobalTransactionManager>();

        // Resolved once, as the folders resolve it for the units they add in a transaction.
        private static readonly Lazy<IModelTransactionService> modelTransactions = new Lazy<IModelTransactionService>(Utility.DIContainer.ServiceLocator.ObsoleteResolve<IModelTransactionService>);

        private static IModelTransactionService ModelTransactions => modelTransactions.Value;

        /// <summary>
        /// Changes to the model throw outside a transaction.
        /// </summary>
        private static void VerifyTransactionRunning() => ModelTransactions.VerifyTransactionRunning();

        public IQualifiedName<T> ToQualifiedName<T>(string fullName) where T : class => new QualifiedName<T>(this, fullName);

        /// <summary>
        /// The IDE's model object that a structure of this model stands for.
        /// </summary>
        public static object OriginalOf(IStructure structure) => InterceptorOf(structure).Original;

        /// <summary>
        /// The model that a structure was given by.
        /// </summary>
        public static ExtensionModel ModelOf(IStructure structure) => InterceptorOf(structure).Model;

        private static StructureInterceptor InterceptorOf(object structure) =>
            ((IProxyTargetAccessor)structure).GetInterceptors().OfType<StructureInterceptor>().Single();

        /// <summary>
        /// The API interface of an IDE model class, by the SDK name of it or of its nearest model base class.
        /// </summary>
        public static Type ApiInterfaceOf(Type modelClass)
        {
            for (var type = modelClass; type != null; type = type.BaseType)
            {
                var sdkName = type.GetCustomAttribute<ModelClassAttribute>()?.SdkName?.Split('$');
                var apiInterface = sdkName?.Length == 2 ? ExtensionsApiAssembly.GetType(ApiModelNamespace + sdkName[0] + ".I" + sdkName[1]) : null;
                if (apiInterface != null)
                {
                    return apiInterface;
                }
            }

            return null;
        }

        /// <summary>
        /// The modules of the app and every document in them, as structures of this model.
        /// </summary>
        public IEnumerable<IAbstractUnit> GetUnits()
        {
            IEnumerable<IAbstractUnit> Units(IFolderBase folder) => folder.GetDocuments().Concat(folder.GetFolders().SelectMany(Units));
            return Root.GetModules().SelectMany(module => new IAbstractUnit[] { module }.Concat(Units(module)));
        }

        /// <summary>
        /// The units of the app of the given API interface, or its elements of it (those in the
        /// documents and the modules' domain models).
        /// </summary>
        private IEnumerable<T> GetStructures<T>() where T : class
        {
            if (typeof(IAbstractUnit).IsAssignableFrom(typeof(T)))
            {
                return GetUnits().OfType<T>();
            }

            return GetUnits().SelectMany(unit => unit is IModule module ? new IStructure[] { unit, module.DomainModel } : new IStructure[] { unit })
                .SelectMany(unit => StorageUtil.GetAllStorageObjects<IStorageObject>((IStorageObject)OriginalOf(unit)))
                .Where(element => ApiInterfaceOf(element.GetType()) is { } apiInterface && typeof(T).IsAssignableFrom(apiInterface))
                .Select(element => (T)Wrap(element, typeof(T)));
        }

        /// <param name="owner">The model object the value was read from (the one that holds an expression).</param>
        public object Wrap(object value, Type type, object owner = null)
        {
            if (value == null || type.IsInstanceOfType(value))
            {
                return value;
            }

            if (value is Microflows.Expressions.MicroflowExpression expression && type == typeof(StudioPro.ExtensionsAPI.Model.MicroflowExpressions.IMicroflowExpression))
            {
                return new ApiExpression(expression, owner);
            }

            if (value is Common.DataType dataType && type == typeof(ApiDataTypes.DataType))
            {
                return ApiDataTypeOf(dataType) ?? throw new NotSupportedException($"The IDE's data type {dataType} is not given to extensions.");
            }

            if (value is Common.Location location && type == typeof(Location))
            {
                return new Location(location.X, location.Y);
            }

            if (value is Enum && type.IsEnum)
            {
                return Enum.Parse(type, value.ToString());
            }

            if (value is Settings.SecretManagerKey key && type == typeof(StudioPro.ExtensionsAPI.Services.SecretManagerKey))
            {
                return new StudioPro.ExtensionsAPI.Services.SecretManagerKey(key.Category, key.Identifier);
            }

            if (value is Microflows.Expressions.IMicroflowExpressionContext context && type == typeof(StudioPro.ExtensionsAPI.Model.Microflows.IMicroflowExpressionContext))
            {
                return new Services.MicroflowExpressionEditorService.ExpressionContext(context);
            }

            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(IQualifiedName<>) && (value is string || Database.TypeCache.CanConvertType(value.GetType())))
            {
                var fullName = value as string ?? Database.TypeCache.ConvertToStorage(value.GetType(), value).ToString();
                return Activator.CreateInstance(typeof(QualifiedName<>).MakeGenericType(type.GetGenericArguments()), this, fullName);
            }

            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(IReadOnlyList<>) && value is IEnumerable items)
            {
                var elementType = type.GetGenericArguments()[0];
                var list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(elementType));
                foreach (var item in items)
                {
                    list.Add(Wrap(item, elementType));
                }

                return list;
            }

            if (type == typeof(string) && Database.TypeCache.CanConvertType(value.GetType()))
            {
                // A value the storage keeps as text (an element's path): that text.
                return Database.TypeCache.ConvertToStorage(value.GetType(), value)?.ToString();
            }

            var apiInterface = ApiInterfaceOf(value.GetType());
            if (apiInterface == null || !type.IsAssignableFrom(apiInterface))
            {
                throw new NotSupportedException($"The IDE's {value.GetType().Name} is not given to extensions as {type.Name}.");
            }

            return proxies.GetValue(value, original => Generator.CreateInterfaceProxyWithoutTarget(apiInterface, new StructureInterceptor(this, original)));
        }

        /// <summary>
        /// The API's data type of an IDE data type, or null for a kind the API has none of (an enumeration, a float).
        /// </summary>
        public ApiDataTypes.DataType ApiDataTypeOf(Common.DataType dataType) => dataType.Kind switch
        {
            Common.DataTypeKind.Void => ApiDataTypes.DataType.Void,
            Common.DataTypeKind.Boolean => ApiDataTypes.DataType.Boolean,
            Common.DataTypeKind.Integer => ApiDataTypes.DataType.Integer,
            Common.DataTypeKind.Decimal => ApiDataTypes.DataType.Decimal,
            Common.DataTypeKind.DateTime => ApiDataTypes.DataType.DateTime,
            Common.DataTypeKind.String => ApiDataTypes.DataType.String,
            Common.DataTypeKind.Object => ApiDataTypes.DataType.Object(ToQualifiedName<StudioPro.ExtensionsAPI.Model.DomainModels.IEntity>(dataType.EntityId.ToString())),
            Common.DataTypeKind.List => ApiDataTypes.DataType.List(ToQualifiedName<StudioPro.ExtensionsAPI.Model.DomainModels.IEntity>(dataType.EntityId.ToString())),
            _ => null,
        };

        /// <summary>
        /// The IDE's data type of an API data type.
        /// </summary>
        public static Common.DataType DataTypeOf(ApiDataTypes.DataType dataType) => dataType switch
        {
            ApiDataTypes.ObjectType objectType => Common.DataType.Object(DomainModels.EntityIdentifier.FromString(objectType.EntityName.FullName)),
            ApiDataTypes.ListType listType => Common.DataType.List(DomainModels.EntityIdentifier.FromString(listType.EntityName.FullName)),
            ApiDataTypes.BooleanType => Common.DataType.Boolean,
            ApiDataTypes.IntegerType => Common.DataType.Integer,
            ApiDataTypes.DecimalType => Common.DataType.Decimal,
            ApiDataTypes.DateTimeType => Common.DataType.DateTime,
            ApiDataTypes.StringType => Common.DataType.String,
            _ => Common.DataType.Void,
        };

        /// <summary>
        /// What a model object's member does when called through reflection: its own exception is thrown as is.
        /// </summary>
        private static object Invoke(Func<object> call)
        {
            try
            {
                return call();
            }
            catch (TargetInvocationException e) when (e.InnerException != null)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }

        /// <summary>
        /// A value an extension hands the model, as the model object's property of the given type holds it.
        /// </summary>
        private object Unwrap(object value, Type type, IStorageObject owner)
        {
            switch (value)
            {
                case IProxyTargetAccessor:
                    return InterceptorOf(value).Original;
                case IQualifiedName name when type == typeof(string):
                    return name.FullName;
                case IQualifiedName name when Database.TypeCache.CanConvertType(type):
                    // A name the model keeps as an identifier: the identifier stored as that name.
                    return Database.TypeCache.ConvertFromStorage(owner, type, name.FullName);
                case IQualifiedName name:
                    var resolved = GetUnits().FirstOrDefault(unit => name.FullName.Equals(InterceptorOf(unit).Read("QualifiedName")));
                    return resolved == null ? null : InterceptorOf(resolved).Original;
                case Location location:
                    return new Common.Location(location.X, location.Y);
                case ApiExpression expression:
                    return expression.Original;
                case ApiDataTypes.DataType dataType when type == typeof(Common.DataType):
                    return DataTypeOf(dataType);
                case Enum when type.IsEnum:
                    return Enum.Parse(type, value.ToString());
                default:
                    return value;
            }
        }

        /// <summary>
        /// One StartTransaction: a global transaction of the IDE, and, outermost, a model transaction.
        /// Disposed without Commit, it rolls both back.
        /// </summary>
        private class Transaction : ITransaction
        {
            private readonly IModelTransaction modelTransaction;
            private bool ended;

            public Transaction(ExtensionModel model, string description)
            {
                if (openTransactions == 0)
                {
                    modelTransaction = model.SaveChanges
                        ? ModelTransactions.BeginTransaction(model.Project, description)
                        : ModelTransactions.BeginTransactionWithChangeHandler(model.Project, description, new UnsavedChanges());
                }

                GlobalTransactions.Begin(description);
                openTransactions++;
            }

            public void Commit()
            {
                End();
                try
                {
                    modelTransaction?.Commit();
                }
                catch
                {
                    // A commit the model transaction refuses (an added unit left without a container)
                    // keeps nothing: Dispose rolls the model transaction back.
                    GlobalTransactions.Rollback();
                    throw;
                }

                GlobalTransactions.Commit();
            }

            public void Rollback()
            {
                End();
                try
                {
                    GlobalTransactions.Rollback();
                }
                finally
                {
                    modelTransaction?.Rollback();
                }
            }

            public void Dispose()
            {
                if (!ended)
                {
                    Rollback();
                }

                modelTransaction?.Dispose();
            }

            private void End()
            {
                if (ended)
                {
                    throw new InvalidOperationException("The transaction has ended.");
                }

                ended = true;
                openTransactions--;
            }
        }

        /// <summary>
        /// Reads a structure's member from its model object: the model property of the member's SDK
        /// name, else a public property of that name (a qualified name without one is the name).
        /// </summary>
        private class StructureInterceptor : IInterceptor
        {
            private readonly ExtensionModel model;

            private readonly object made;

            public StructureInterceptor(ExtensionModel model, object original)
            {
                this.model = model;
                made = original;
            }

            /// <summary>
            /// The model object the structure was made for, or its copy in this model.
            /// </summary>
            public object Original => model.Current(made);

            public ExtensionModel Model => model;

            public void Intercept(IInvocation invocation)
            {
                var method = invocation.Method;
                var arguments = invocation.Arguments;
                if (method.Name.StartsWith("get_") || method.Name.StartsWith("Get") && arguments.Length == 0)
                {
                    invocation.ReturnValue = model.Wrap(Read(method.Name.Substring(method.Name.StartsWith("get_") ? 4 : 3)), method.ReturnType, Original);
                    return;
                }

                VerifyTransactionRunning();
                model.CopyBeforeChange(Original);
                if (method.Name.StartsWith("set_"))
                {
                    var property = PropertyOf(method.Name.Substring(4));
                    // Set through the model object's own public property of that name and type, where it has one, so its
                    // rules run as when the IDE sets it (an attribute's Type resets its default value); else the model property.
                    property = Original.GetType().GetProperties().FirstOrDefault(p => p.Name == method.Name.Substring(4) && p.GetSetMethod() != null && p.PropertyType == property?.PropertyType) ?? property;
                    // A name is set as the IDE renames: its own Rename, checked and done, with undo and the name's usages
                    // updated (an element not in the app yet, as Create makes it, just takes the name).
                    var renameParameters = new[] { typeof(Operations.IRenamer), typeof(Common.ActionMode), typeof(string) };
                    var rename = property?.Name == "Name" && (Original as Projects.IHasContext)?.GetProject() != null
                        ? Original.GetType().GetMethods().FirstOrDefault(m => m.Name == "Rename" && m.GetParameters().Select(p => p.ParameterType).Take(3).SequenceEqual(renameParameters))
                        : null;
                    if (rename != null)
                    {
                        // The renamer (the extension's), CheckAndDo, the new name; any further parameter its default (else false).
                        var renameArguments = rename.GetParameters().Select((p, i) =>
                            i == 0 ? new ExtensionRenamer(Utility.DIContainer.ServiceLocator.ObsoleteResolve<Operations.IRenamer>())
                            : i == 1 ? Common.ActionMode.CheckAndDo
                            : i == 2 ? arguments[0]
                            : p.HasDefaultValue ? p.DefaultValue : false).ToArray();
                        Invoke(() => rename.Invoke(Original, renameArguments));
                        return;
                    }

                    Invoke(() => { property.SetValue(Original, model.Unwrap(arguments[0], property.PropertyType, (IStorageObject)Original)); return null; });
                    return;
                }

                var inTransaction = Original.GetType().GetMethod(method.Name + "InTransaction");
                var list = inTransaction == null ? ListOf(method.Name) : null;
                if (list != null)
                {
                    var item = model.Unwrap(arguments.Last(), list.GetType().GetGenericArguments().FirstOrDefault() ?? typeof(object), (IStorageObject)Original);
                    if (method.Name.StartsWith("Remove"))
                    {
                        list.Remove(item);
                        return;
                    }

                    list.Insert(arguments.Length == 2 ? (int)arguments[0] : list.Count, item);
                    // An element added to a list is held by the object of that list.
                    item?.GetType().GetProperties().FirstOrDefault(p => p.Name == "Container" && p.CanWrite && p.PropertyType.IsInstanceOfType(Original))?.SetValue(item, Original);
                    return;
                }

                var name = IdeNames.TryGetValue(method.Name, out var ideName) ? ideName : method.Name;
                var ideMethod = inTransaction ?? Original.GetType().GetMethods().FirstOrDefault(m => m.Name == name && m.GetParameters().Length >= arguments.Length
                        && m.GetParameters().Skip(arguments.Length).All(parameter => parameter.IsOptional)
                        && m.GetParameters().Take(arguments.Length).Select((parameter, i) => model.Unwrap(arguments[i], parameter.ParameterType, (IStorageObject)Original)).Select((value, i) => value == null || m.GetParameters()[i].ParameterType.IsInstanceOfType(value)).All(fits => fits))
                    ?? throw new NotSupportedException($"{method.Name} of {method.DeclaringType?.Name} is not given to extensions.");
                var result = Invoke(() => ideMethod.Invoke(Original, ideMethod.GetParameters().Select((parameter, i) => i < arguments.Length ? model.Unwrap(arguments[i], parameter.ParameterType, (IStorageObject)Original) : parameter.DefaultValue).ToArray()));
                invocation.ReturnValue = method.ReturnType == typeof(void) ? null : model.Wrap(result, method.ReturnType);
            }

            /// <summary>
            /// The API's members whose model object's member has another name.
            /// </summary>
            private static readonly Dictionary<string, string> IdeNames = new Dictionary<string, string> { ["AddOrUpdateTranslation"] = "Set", ["DirectoryPath"] = "ProjectDir", ["ActionParameters"] = "Parameters" };

            /// <summary>
            /// The list property that AddX, InsertX and RemoveX change: the model property of X's plural.
            /// </summary>
            private System.Collections.IList ListOf(string methodName)
            {
                var verb = new[] { "Add", "Insert", "Remove" }.FirstOrDefault(methodName.StartsWith);
                if (verb == null)
                {
                    return null;
                }

                var item = char.ToLowerInvariant(methodName[verb.Length]) + methodName.Substring(verb.Length + 1);
                var plurals = new[] { item + "s", item + "es", item + "ren", item.TrimEnd('y') + "ies" };
                var property = ModelProperties().FirstOrDefault(p => plurals.Contains(p.GetCustomAttribute<ModelPropertyAttribute>()?.SdkName));
                return property?.GetValue(Original) as System.Collections.IList;
            }

            private IEnumerable<PropertyInfo> ModelProperties()
            {
                const BindingFlags declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
                for (var type = Original.GetType(); type != null; type = type.BaseType)
                {
                    foreach (var property in type.GetProperties(declared))
                    {
                        yield return property;
                    }
                }
            }

            /// <summary>
            /// The model property of the member's SDK name, else a public property of that name.
            /// </summary>
            private PropertyInfo PropertyOf(string member)
            {
                var sdkName = char.ToLowerInvariant(member[0]) + member.Substring(1);
                return ModelProperties().FirstOrDefault(p => p.GetCustomAttribute<ModelPropertyAttribute>()?.SdkName == sdkName)
                    ?? Original.GetType().GetProperties().FirstOrDefault(p => p.Name == (IdeNames.TryGetValue(member, out var ideName) ? ideName : member));
            }

            internal object Read(string member)
            {
                if (member == nameof(IStructure.Id))
                {
                    return ((IStorageObject)Original).ID.ToString();
                }

                var property = PropertyOf(member);
                if (member == "QualifiedName")
                {
                    // The model object's identifier (Module.Entity.Attribute), else its name.
                    return Original is Common.IIdentifiable identifiable ? identifiable.Identifier.ToString() : PropertyOf("Name")?.GetValue(Original);
                }

                return property != null
                    ? Invoke(() => property.GetValue(Original))
                    : throw new NotSupportedException($"The IDE's {Original.GetType().Name} has no {member} for extensions.");
            }
        }

        /// <summary>
        /// The IDE's renamer for a name an extension sets: the checks of the IDE's own renames, with no user to
        /// confirm a name that captures usages; a name they refuse is the extension's ArgumentException, with the
        /// IDE's message, and nothing is renamed.
        /// </summary>
        private class ExtensionRenamer : Operations.IRenamer
        {
            private readonly Operations.IRenamer renamer;

            public ExtensionRenamer(Operations.IRenamer renamer)
            {
                this.renamer = renamer;
            }

            public bool Rename(Core.IProject project, Common.ActionMode mode, IStorageObject obj, Common.NameConfig nameConfig, string oldName, string newName,
                IEnumerable<string> existingNames, Action doRename, Action undoRename = null, Func<bool> updateFileSystem = null, bool confirm = true, bool raiseStructureChanged = true)
            {
                if (!renamer.Rename(project, mode, obj, nameConfig, oldName, newName, existingNames, doRename, undoRename, updateFileSystem, false, raiseStructureChanged))
                {
                    var refused = Common.NameUtil.ValidateRename(oldName, newName, nameConfig, existingNames ?? Enumerable.Empty<string>());
                    throw new ArgumentException(refused.Successful ? $"The name '{newName}' would take over the usages of another element." : refused.ErrorMessage);
                }

                return true;
            }

            public bool CheckNameCapture(Core.IProject project, Common.Identifier newIdentifier) => renamer.CheckNameCapture(project, newIdentifier);

            public bool CheckNameCaptureConfirm(Core.IProject project, Common.Identifier newIdentifier) => renamer.CheckNameCapture(project, newIdentifier);

            public void RenameWithoutUndo(Core.IProject project, IList<Common.IdentifierRename> renames, Action renameCode, Utility.Progress.IProgressInfo info = null,
                bool save = true, bool raiseStructureChanged = true) => renamer.RenameWithoutUndo(project, renames, renameCode, info, save, raiseStructureChanged);
        }

        /// <summary>
        /// What a transaction of an app whose changes are not saved does when it commits: nothing.
        /// </summary>
        private class UnsavedChanges : ITransactionChangeHandler
        {
            public void SyncChanges(Core.IProject project, IEnumerable<IStorageUnit> unitsToSave, IEnumerable<IStorageUnit> unitsToDelete)
            {
            }

            public void HandleProjectStructureChanged(Core.IProject project)
            {
            }

            public void HandleDocumentsContentsChanged(Core.IProject project, IEnumerable<Common.IDocument> documents)
            {
            }

            public void HandleProjectFileChanged()
            {
            }
        }

        private class QualifiedName<T> : IQualifiedName<T> where T : class
        {
            private readonly ExtensionModel model;

            public QualifiedName(ExtensionModel model, string fullName)
            {
                this.model = model;
                FullName = fullName;
            }

            public string FullName { get; }

            public string Name => FullName.Split('.').Last();

            public T Resolve() => model.GetStructures<T>().FirstOrDefault(structure => FullName.Equals(InterceptorOf(structure).Read("QualifiedName")));

            public bool Equals(IQualifiedName other) => other != null && other.FullName == FullName;

            public override bool Equals(object obj) => Equals(obj as IQualifiedName);

            public override int GetHashCode() => FullName.GetHashCode();

            public override string ToString() => FullName;
        }
    }
}
