using System;

namespace Zenranix.Modeler.Utility
{
    /// <summary>
    /// Marks a class that the container registers, as a singleton, for each interface it implements
    /// (see ContainerFactory). The listed types name the interfaces the class is meant to serve.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public sealed class ServiceAttribute : Attribute
    {
        public ServiceAttribute(params Type[] serviceTypes)
        {
            ServiceTypes = serviceTypes ?? Type.EmptyTypes;
        }

        public Type[] ServiceTypes { get; }
    }

    /// <summary>
    /// Marks an interface whose every implementation is registered as a collection, to be injected
    /// as IEnumerable of it. Each implementation must carry [Service].
    /// </summary>
    [AttributeUsage(AttributeTargets.Interface, AllowMultiple = false, Inherited = true)]
    public sealed class RegisterAllAttribute : Attribute
    {
    }

    /// <summary>
    /// Marks an interface that the container skips: it is never registered nor injected.
    /// </summary>
    [AttributeUsage(AttributeTargets.Interface, AllowMultiple = false, Inherited = false)]
    public sealed class NotInjectableAttribute : Attribute
    {
    }

    /// <summary>
    /// Names interfaces of another assembly whose implementations in this assembly are to be
    /// registered; AssemblyTypesProvider adds them to the types it hands to the container.
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class ImportServiceInterfacesAttribute : Attribute
    {
        public ImportServiceInterfacesAttribute(params Type[] interfaces)
        {
            Interfaces = interfaces ?? Type.EmptyTypes;
        }

        public Type[] Interfaces { get; }
    }
}

// Older files import the DI attributes from here; they now live in Zenranix.Modeler.Utility.
namespace Generic.DI.Attributes
{
}
