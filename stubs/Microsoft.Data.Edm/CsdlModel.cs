// Stand-in for Microsoft.Data.Edm (OData V1-V3 entity data model): the model built from a CSDL
// document (schemas, entity/complex types, associations, entity containers).
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Data.Edm.Annotations;
using Microsoft.Data.Edm.Values;

namespace Microsoft.Data.Edm.Library
{
    public class CsdlDocumentation : IEdmDocumentation
    {
        public CsdlDocumentation(string summary, string description)
        {
            Summary = summary;
            Description = description;
        }

        public string Summary { get; }

        public string Description { get; }
    }

    public class EdmStringConstant : IEdmStringValue
    {
        public EdmStringConstant(string value)
        {
            Value = value;
        }

        public string Value { get; }

        public override string ToString() => Value;
    }

    public class CsdlDirectValueAnnotation : IEdmDirectValueAnnotation
    {
        public CsdlDirectValueAnnotation(string namespaceUri, string name, object value)
        {
            NamespaceUri = namespaceUri;
            Name = name;
            Value = value;
        }

        public string NamespaceUri { get; }

        public string Name { get; }

        public object Value { get; }
    }

    /// <summary>
    /// Base of every element read from the document: its documentation and the attributes of
    /// other namespaces on it (direct value annotations).
    /// </summary>
    public abstract class CsdlElement : IEdmElement
    {
        internal readonly List<IEdmDirectValueAnnotation> Annotations = new List<IEdmDirectValueAnnotation>();

        public IEdmDocumentation Documentation { get; internal set; }
    }

    public class CsdlModel : CsdlElement, IEdmModel, IEdmDirectValueAnnotationsManager
    {
        internal readonly List<IEdmSchemaElement> Elements = new List<IEdmSchemaElement>();
        internal readonly Dictionary<string, IEdmSchemaType> TypesByName = new Dictionary<string, IEdmSchemaType>(StringComparer.Ordinal);

        public Version DataServiceVersion { get; internal set; }

        public Version EdmVersion { get; internal set; }

        public IEnumerable<IEdmSchemaElement> SchemaElements => Elements;

        public IEdmDirectValueAnnotationsManager DirectValueAnnotationsManager => this;

        public IEdmSchemaType FindDeclaredType(string qualifiedName)
        {
            if (qualifiedName == null)
                return null;
            return TypesByName.TryGetValue(qualifiedName, out var type) ? type : CsdlPrimitiveType.Find(qualifiedName);
        }

        public IEdmEntityContainer FindDeclaredEntityContainer(string name)
        {
            return Elements.OfType<IEdmEntityContainer>().FirstOrDefault(c => c.Name == name || c.FullName() == name);
        }

        public IEnumerable<IEdmDirectValueAnnotation> GetDirectValueAnnotations(IEdmElement element)
        {
            return (element as CsdlElement)?.Annotations ?? Enumerable.Empty<IEdmDirectValueAnnotation>();
        }

        public object GetAnnotationValue(IEdmElement element, string namespaceName, string localName)
        {
            return GetDirectValueAnnotations(element).FirstOrDefault(a => a.NamespaceUri == namespaceName && a.Name == localName)?.Value;
        }
    }

    public class CsdlPrimitiveType : CsdlElement, IEdmPrimitiveType
    {
        private static readonly Dictionary<string, CsdlPrimitiveType> all =
            Enum.GetValues(typeof(EdmPrimitiveTypeKind)).Cast<EdmPrimitiveTypeKind>()
                .Where(k => k != EdmPrimitiveTypeKind.None)
                .ToDictionary(k => "Edm." + k, k => new CsdlPrimitiveType(k));

        private CsdlPrimitiveType(EdmPrimitiveTypeKind kind)
        {
            PrimitiveKind = kind;
        }

        public static CsdlPrimitiveType Find(string qualifiedName)
        {
            return all.TryGetValue(qualifiedName, out var type) ? type : null;
        }

        public EdmPrimitiveTypeKind PrimitiveKind { get; }

        public EdmTypeKind TypeKind => EdmTypeKind.Primitive;

        public string Name => PrimitiveKind.ToString();

        public string Namespace => "Edm";

        public override string ToString() => "Edm." + Name;
    }

    /// <summary>
    /// A type named in the document that is not declared in it.
    /// </summary>
    public class CsdlUnresolvedType : CsdlElement, IEdmSchemaType
    {
        public CsdlUnresolvedType(string qualifiedName)
        {
            var dot = qualifiedName.LastIndexOf('.');
            Namespace = dot < 0 ? string.Empty : qualifiedName.Substring(0, dot);
            Name = dot < 0 ? qualifiedName : qualifiedName.Substring(dot + 1);
        }

        public EdmTypeKind TypeKind => EdmTypeKind.None;

        public string Name { get; }

        public string Namespace { get; }

        public override string ToString() => this.FullName();
    }

    public class CsdlCollectionType : CsdlElement, IEdmCollectionType
    {
        public CsdlCollectionType(IEdmTypeReference elementType)
        {
            ElementType = elementType;
        }

        public EdmTypeKind TypeKind => EdmTypeKind.Collection;

        public IEdmTypeReference ElementType { get; }

        public override string ToString() => "Collection(" + ElementType + ")";
    }

    public class CsdlTypeReference : CsdlElement, IEdmPrimitiveTypeReference
    {
        public CsdlTypeReference(IEdmType definition, bool isNullable)
        {
            Definition = definition;
            IsNullable = isNullable;
        }

        public bool IsNullable { get; }

        public IEdmType Definition { get; }

        public override string ToString() => "[" + Definition + " Nullable=" + IsNullable + "]";
    }

    public class CsdlStringTypeReference : CsdlTypeReference, IEdmStringTypeReference
    {
        public CsdlStringTypeReference(IEdmType definition, bool isNullable, bool isUnbounded, int? maxLength, bool? isUnicode, bool? isFixedLength)
            : base(definition, isNullable)
        {
            IsUnbounded = isUnbounded;
            MaxLength = maxLength;
            IsUnicode = isUnicode;
            IsFixedLength = isFixedLength;
        }

        public bool IsUnbounded { get; }

        public int? MaxLength { get; }

        public bool? IsUnicode { get; }

        public bool? IsFixedLength { get; }
    }

    public abstract class CsdlStructuredType : CsdlElement, IEdmStructuredType, IEdmSchemaType
    {
        internal readonly List<IEdmProperty> Properties = new List<IEdmProperty>();
        internal string BaseTypeName;

        protected CsdlStructuredType(string ns, string name, bool isAbstract, bool isOpen)
        {
            Namespace = ns;
            Name = name;
            IsAbstract = isAbstract;
            IsOpen = isOpen;
        }

        public abstract EdmTypeKind TypeKind { get; }

        public string Name { get; }

        public string Namespace { get; }

        public bool IsAbstract { get; }

        public bool IsOpen { get; }

        public IEdmStructuredType BaseType { get; internal set; }

        public IEnumerable<IEdmProperty> DeclaredProperties => Properties;

        public IEdmProperty FindProperty(string name)
        {
            return this.Properties().FirstOrDefault(p => p.Name == name);
        }

        public override string ToString() => this.FullName();
    }

    public class CsdlComplexType : CsdlStructuredType, IEdmComplexType
    {
        public CsdlComplexType(string ns, string name, bool isAbstract, bool isOpen) : base(ns, name, isAbstract, isOpen)
        {
        }

        public override EdmTypeKind TypeKind => EdmTypeKind.Complex;
    }

    public class CsdlEntityType : CsdlStructuredType, IEdmEntityType
    {
        internal readonly List<string> KeyNames = new List<string>();

        public CsdlEntityType(string ns, string name, bool isAbstract, bool isOpen) : base(ns, name, isAbstract, isOpen)
        {
        }

        public override EdmTypeKind TypeKind => EdmTypeKind.Entity;

        public IEnumerable<IEdmStructuralProperty> DeclaredKey =>
            KeyNames.Count == 0 ? null : KeyNames.Select(n => Properties.OfType<IEdmStructuralProperty>().FirstOrDefault(p => p.Name == n)).Where(p => p != null).ToList();
    }

    public class CsdlStructuralProperty : CsdlElement, IEdmStructuralProperty
    {
        public CsdlStructuralProperty(IEdmStructuredType declaringType, string name, IEdmTypeReference type, string defaultValue)
        {
            DeclaringType = declaringType;
            Name = name;
            Type = type;
            DefaultValueString = defaultValue;
        }

        public string Name { get; }

        public EdmPropertyKind PropertyKind => EdmPropertyKind.Structural;

        public IEdmTypeReference Type { get; }

        public IEdmStructuredType DeclaringType { get; }

        public string DefaultValueString { get; }

        public override string ToString() => Name;
    }

    /// <summary>
    /// The association a navigation property belongs to (CSDL Association), by its name.
    /// </summary>
    public class CsdlAssociation : CsdlElement, IEdmSchemaElement
    {
        internal readonly List<CsdlAssociationEnd> Ends = new List<CsdlAssociationEnd>();

        public CsdlAssociation(string ns, string name)
        {
            Namespace = ns;
            Name = name;
        }

        public string Name { get; }

        public string Namespace { get; }

        /// <summary>
        /// The role of the principal end of the referential constraint, if the association has one.
        /// </summary>
        public string PrincipalRole { get; internal set; }

        public override string ToString() => this.FullName();
    }

    public class CsdlAssociationEnd
    {
        public string Role { get; internal set; }

        public string TypeName { get; internal set; }

        public EdmMultiplicity Multiplicity { get; internal set; }
    }

    public class CsdlNavigationProperty : CsdlElement, IEdmNavigationProperty
    {
        internal string RelationshipName;
        internal string FromRole;
        internal string ToRole;

        public CsdlNavigationProperty(IEdmEntityType declaringType, string name)
        {
            DeclaringType = declaringType;
            Name = name;
        }

        public string Name { get; }

        public EdmPropertyKind PropertyKind => EdmPropertyKind.Navigation;

        public IEdmTypeReference Type { get; internal set; }

        public IEdmStructuredType DeclaringType { get; }

        /// <summary>
        /// The navigation property on the other end of the association; when the other type has
        /// none for it, a property made for that end that no type declares.
        /// </summary>
        public IEdmNavigationProperty Partner { get; internal set; }

        public bool IsPrincipal { get; internal set; }

        public CsdlAssociation Association { get; internal set; }

        internal EdmMultiplicity ToMultiplicity { get; set; }

        public override string ToString() => Name;
    }

    public class CsdlEntitySet : CsdlElement, IEdmEntitySet
    {
        public CsdlEntitySet(IEdmEntityContainer container, string name, IEdmEntityType elementType)
        {
            Container = container;
            Name = name;
            ElementType = elementType;
        }

        public string Name { get; }

        public IEdmEntityType ElementType { get; }

        public IEdmEntityContainer Container { get; }

        public override string ToString() => Name;
    }

    public class CsdlEntityContainer : CsdlElement, IEdmEntityContainer
    {
        internal readonly List<IEdmEntitySet> EntitySets = new List<IEdmEntitySet>();

        public CsdlEntityContainer(string ns, string name)
        {
            Namespace = ns;
            Name = name;
        }

        public string Name { get; }

        public string Namespace { get; }

        public IEnumerable<IEdmEntitySet> EntitySetElements => EntitySets;

        public IEdmEntitySet FindEntitySet(string setName)
        {
            return EntitySets.FirstOrDefault(s => s.Name == setName);
        }

        public override string ToString() => this.FullName();
    }
}
