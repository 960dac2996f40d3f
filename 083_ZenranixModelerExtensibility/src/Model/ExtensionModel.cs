using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using Castle.DynamicProxy;
using Zenranix.Modeler.Storage;
using Zenranix.StudioPro.ExtensionsAPI.Model;
using Zenranix.StudioPro.ExtensionsAPI.Model.Projects;

namespace Zenranix.Modeler.Extensibility.Model
{
    /// <summary>
    /// The Extensions API's model of one app, over the IDE's project. Each model object an extension
    /// reaches is given as the API interface of its model class (by the class's SDK name:
    /// "BusinessEvents$BusinessEventService" is the API's Model.BusinessEvents.IBusinessEventService),
    /// whose members read the model property of the same SDK name (ServiceName reads "serviceName",
    /// GetChannels() reads "channels"). The model is read-only: changes, new structures and
    /// transactions are not given.
    /// </summary>
    public class ExtensionModel : IModel
    {
        private const string ApiModelNamespace = "Zenranix.StudioPro.ExtensionsAPI.Model.";

        private static readonly ProxyGenerator Generator = new ProxyGenerator();
        private static readonly Assembly ExtensionsApiAssembly = typeof(IModel).Assembly;

        private readonly ConditionalWeakTable<object, object> proxies = new ConditionalWeakTable<object, object>();

        public ExtensionModel(Core.IProject project)
        {
            Project = project;
        }

        public Core.IProject Project { get; }

        public IProject Root => (IProject)Wrap(Project, typeof(IProject));

        public T Create<T>() where T : class => throw ReadOnly();

        public T Copy<T>(T structure) where T : class => throw ReadOnly();

        public ITransaction StartTransaction(string description) => throw ReadOnly();

        public IQualifiedName<T> ToQualifiedName<T>(string fullName) where T : class => new QualifiedName<T>(this, fullName);

        /// <summary>
        /// The IDE's model object that a structure of this model stands for.
        /// </summary>
        public static object OriginalOf(IStructure structure) => InterceptorOf(structure).Original;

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

        public object Wrap(object value, Type type)
        {
            if (value == null || type.IsInstanceOfType(value))
            {
                return value;
            }

            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(IQualifiedName<>) && value is string fullName)
            {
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

            var apiInterface = ApiInterfaceOf(value.GetType());
            if (apiInterface == null || !type.IsAssignableFrom(apiInterface))
            {
                throw new NotSupportedException($"The IDE's {value.GetType().Name} is not given to extensions as {type.Name}.");
            }

            return proxies.GetValue(value, original => Generator.CreateInterfaceProxyWithoutTarget(apiInterface, new StructureInterceptor(this, original)));
        }

        private static NotSupportedException ReadOnly() => new NotSupportedException("The IDE gives extensions the app model to read only.");

        /// <summary>
        /// Reads a structure's member from its model object: the model property of the member's SDK
        /// name, else a public property of that name (a qualified name without one is the name).
        /// </summary>
        private class StructureInterceptor : IInterceptor
        {
            private readonly ExtensionModel model;

            public StructureInterceptor(ExtensionModel model, object original)
            {
                this.model = model;
                Original = original;
            }

            public object Original { get; }

            public void Intercept(IInvocation invocation)
            {
                var method = invocation.Method;
                var member = method.Name.StartsWith("get_") ? method.Name.Substring(4)
                    : method.Name.StartsWith("Get") && method.GetParameters().Length == 0 ? method.Name.Substring(3)
                    : throw new NotSupportedException($"{method.Name} of {method.DeclaringType?.Name} is not given to extensions.");
                invocation.ReturnValue = model.Wrap(Read(member), method.ReturnType);
            }

            internal object Read(string member)
            {
                if (member == nameof(IStructure.Id))
                {
                    return ((IStorageObject)Original).ID.ToString();
                }

                var sdkName = char.ToLowerInvariant(member[0]) + member.Substring(1);
                const BindingFlags declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
                var classes = new List<Type>();
                for (var type = Original.GetType(); type != null; type = type.BaseType)
                {
                    classes.Add(type);
                }

                var property = classes.SelectMany(type => type.GetProperties(declared)).FirstOrDefault(p => p.GetCustomAttribute<ModelPropertyAttribute>()?.SdkName == sdkName)
                    ?? Original.GetType().GetProperties().FirstOrDefault(p => p.Name == (member == "QualifiedName" ? "Name" : member));
                return property != null
                    ? property.GetValue(Original)
                    : throw new NotSupportedException($"The IDE's {Original.GetType().Name} has no {member} for extensions.");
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

            public T Resolve() => model.GetUnits().OfType<T>().FirstOrDefault(unit => FullName.Equals(InterceptorOf(unit).Read("QualifiedName")));

            public bool Equals(IQualifiedName other) => other != null && other.FullName == FullName;

            public override bool Equals(object obj) => Equals(obj as IQualifiedName);

            public override int GetHashCode() => FullName.GetHashCode();

            public override string ToString() => FullName;
        }
    }
}
