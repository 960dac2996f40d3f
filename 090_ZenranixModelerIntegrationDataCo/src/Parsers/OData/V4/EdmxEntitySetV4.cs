/*
 * Wraps one entity set of a parsed OData v4 model and works out what clients may do with it by
 * reading capability annotations from the shared model. Set-level flags come from GetRestriction,
 * HasCapability and a stricter update check. The per-property checks combine a set-level flag with
 * the exclusion lists held in the same annotation record. Missing annotations fall back to a
 * default, but an annotation whose value has the wrong shape raises ParseException, so a property
 * getter can throw on a malformed model.
 */
using Microsoft.OData.Edm;
using Microsoft.OData.Edm.Vocabularies;
using Zenranix.Common;
using Zenranix.Modeler.Integration.DataContract.Schema;

namespace Zenranix.Modeler.Integration.DataContract.Parsers.OData.V4;

internal class EdmxEntitySetV4 : EdmxElementV4, IEdmxEntitySet
{
    private readonly IEdmEntitySet entitySet;

    public EdmxEntitySetV4([NotNull] IEdmModel model, [NotNull] IEdmEntitySet entitySet) : base(model)
    {
        this.entitySet = entitySet;
    }

    public string Name => entitySet.Name;

    /// <summary>
    /// Each access returns a new wrapper; comparing two results relies on EdmxEntityTypeV4.Equals,
    /// which compares full names.
    /// </summary>
    public IEdmxEntityType ElementType => new EdmxEntityTypeV4(model, entitySet.EntityType());

    /// <summary>
    /// Reads one boolean member of a restriction record. If the record or the member is absent, it
    /// returns defaultValue; if the member is present but not boolean, it throws. Example:
    /// InsertRestrictions with Insertable=true gives true, while a set with no InsertRestrictions
    /// at all gives false for IsInsertable.
    /// </summary>
    private bool GetRestriction(string vocabularyTerm, string propertyName, bool defaultValue)
    {
        var t = entitySet.GetVocabularyAnnotationRecord(model, vocabularyTerm)
            ?.FindProperty(propertyName);
        if (t is null) return defaultValue;
        if (t.Value is not IEdmBooleanValue edmValue)
            throw new ParseException($"Malformed {propertyName} restriction property");
        return edmValue.Value;
    }

    public bool IsCountable
    {
        // Counting is allowed unless an annotation says otherwise, whereas insert and delete
        // default to false.
        get => GetRestriction("Org.OData.Capabilities.V1.CountRestrictions", "Countable", true);
    }

    public bool IsInsertable =>
        GetRestriction("Org.OData.Capabilities.V1.InsertRestrictions", "Insertable", false);

    /// <summary>
    /// Update has no default: Updatable and DeltaUpdateSupported must both be present and true, and
    /// the update method must be PATCH.
    /// </summary>
    public bool IsUpdatable => HasCorrectUpdatableAnnotations;

    public bool IsDeletable =>
        GetRestriction("Org.OData.Capabilities.V1.DeleteRestrictions", "Deletable", false);

    /// <summary>
    /// Top and skip support are plain boolean annotations on the set itself rather than members of
    /// a restriction record, and both default to true.
    /// </summary>
    public bool IsTopSupported => HasCapability("Org.OData.Capabilities.V1.TopSupported", true);

    public bool IsSkipSupported => HasCapability("Org.OData.Capabilities.V1.SkipSupported", true);

    public ElementDocumentation? Documentation => GetDocumentation(entitySet);

    /// <summary>
    /// Filter and sort share one check, and both count as allowed when the restriction record is
    /// absent.
    /// </summary>
    internal bool IsFilterableProperty(EdmxPropertyV4 property) => HasCapability(property, "Org.OData.Capabilities.V1.FilterRestrictions", "Filterable", "NonFilterableProperties");

    internal bool IsSortableProperty(EdmxPropertyV4 property) => HasCapability(property, "Org.OData.Capabilities.V1.SortRestrictions", "Sortable", "NonSortableProperties");

    /// <summary>
    /// A property is updatable only if the whole set passes the update check, the property is not
    /// listed as non-updatable, and it is not part of the entity type's key.
    /// </summary>
    internal bool IsUpdatableProperty(IEdmProperty property) => HasCorrectUpdatableAnnotations
                                                                && HasUpdatableCapability(property)
                                                                && !entitySet.EntityType().Key().Contains(property); //Doesn't apply to keys https://docs.oasis-open.org/odata/odata-vocabularies/v2.0/odata-vocabularies-v2.0.html#_Reference_30

    /// <summary>
    /// The set-level Insertable flag must be true (it defaults to false), and the property must not
    /// be listed as non-insertable.
    /// </summary>
    internal bool IsInsertableProperty(IEdmProperty property) => IsInsertable
                                                                && HasInsertableCapability(property);
    private bool HasCorrectUpdatableAnnotations
    {
        get
        {
            // A missing Updatable or DeltaUpdateSupported member makes the set non-updatable; a
            // present member of another type throws through TryGetValue.
            if (!TryGetValue(entitySet, "Org.OData.Capabilities.V1.UpdateRestrictions", "Updatable", out IEdmBooleanValue updatableValue)) return false;
            if (!TryGetValue(entitySet, "Org.OData.Capabilities.V1.UpdateRestrictions", "DeltaUpdateSupported", out IEdmBooleanValue deltaUpdateSupportedValue)) return false;
            return updatableValue.Value && deltaUpdateSupportedValue.Value
                                        && HasCorrectUpdateMethod();
        }
    }

    /// <summary>
    /// Accepts UpdateMethod either as an enum member expression or as an integer value.
    /// </summary>
    private bool HasCorrectUpdateMethod()
    {
        var updateMethodValue = entitySet.GetVocabularyAnnotationRecord(model, "Org.OData.Capabilities.V1.UpdateRestrictions")?.FindProperty("UpdateMethod")?.Value;
        // Passes if any listed member is PATCH from the Capabilities HttpMethod enum, so a
        // combined flag value that also names another method still counts.
        if (updateMethodValue is IEdmEnumMemberExpression enumMemberValue) return enumMemberValue.EnumMembers.Any(
            v => v.DeclaringType.FullName() == "Org.OData.Capabilities.V1.HttpMethod" &&
                 v.Name == "PATCH"); //PATCH defaults to merge https://docs.oasis-open.org/odata/odata-vocabularies/v2.0/odata-vocabularies-v2.0.html#_Term_UpdateMethod
        if (updateMethodValue is IEdmIntegerValue integerValue) return integerValue.Value == 2; // http patch
        return false; //Default is PUT. http replace
    }

    public override string ToString()
    {
        return Name;
    }

    /// <summary>
    /// Identity is the set name alone, consistent with GetHashCode, so wrappers of same-named sets
    /// from different models compare equal.
    /// </summary>
    public override bool Equals(object? obj)
    {
        return obj is EdmxEntitySetV4 other && Name.Equals(other.Name);
    }

    public override int GetHashCode()
    {
        return Name.GetHashCode();
    }

    /// <summary>
    /// General check for a record that holds a boolean flag and a list of excluded property paths.
    /// Example: Filterable=true with NonFilterableProperties=[Price] makes Price false and every
    /// other property true; Filterable=false makes all of them false.
    /// </summary>
    private bool HasCapability(EdmxPropertyV4 property, string term, string annotationName, string propertyCollectionName)
    {
        var filterRestriction = entitySet.GetVocabularyAnnotationRecord(model, term);
        var filterableValue = (IEdmBooleanValue?) filterRestriction?.FindProperty(annotationName)?.Value;
        var filterablePropsValue =
            (IEdmCollectionExpression?) filterRestriction?.FindProperty(propertyCollectionName)?.Value;
        // Paths are compared with the bare property name, so only single-segment paths can exclude
        // a property; notFilterable stays null when the list is absent.
        var notFilterable = filterablePropsValue?.Elements.OfType<IEdmPathExpression>().Any(e => e.Path == property.Name);
        return (filterableValue?.Value ?? true) && notFilterable != true;
    }

    /// <summary>
    /// Navigation properties are checked against their own exclusion list, separate from the list
    /// for structural properties.
    /// </summary>
    private bool HasUpdatableCapability(IEdmProperty property)
    {
        var propertyCollectionName = property is IEdmNavigationProperty
            ? "NonUpdatableNavigationProperties"
            : "NonUpdatableProperties";
        var updateRestriction =
            entitySet.GetVocabularyAnnotationRecord(model, "Org.OData.Capabilities.V1.UpdateRestrictions");
        var updatableValue = (IEdmBooleanValue?) updateRestriction?.FindProperty("Updatable")?.Value;
        var notUpdatablePropsValue = (IEdmCollectionExpression?) updateRestriction?.FindProperty(propertyCollectionName)?.Value;
        // The exclusion list may hold string constants or path expressions, and a match in either
        // form excludes the property.
        var notUpdatable = notUpdatablePropsValue?.Elements.OfType<IEdmStringConstantExpression>().Any(e => e.Value == property.Name)
                           == true
                           || notUpdatablePropsValue?.Elements.OfType<IEdmPathExpression>().Any(e => e.Path == property.Name) == true;
        // The Updatable member is required here, so if it is absent the property is not updatable;
        // the filter and sort checks instead default to true.
        return updatableValue is not null && updatableValue.Value && !notUpdatable;
    }

    private bool HasInsertableCapability(IEdmProperty property)
    {
        var propertyCollectionName = property is IEdmNavigationProperty ? "NonInsertableNavigationProperties" : "NonInsertableProperties";

        var insertRestriction = entitySet.GetVocabularyAnnotationRecord(model, "Org.OData.Capabilities.V1.InsertRestrictions");
        var insertableValue = (IEdmBooleanValue?) insertRestriction?.FindProperty("Insertable")?.Value;
        var notInsertablePropsValue = (IEdmCollectionExpression?) insertRestriction?.FindProperty(propertyCollectionName)?.Value;
        // Only path expressions are matched here, not the string constants that the update check
        // also accepts.
        var notInsertable = notInsertablePropsValue?.Elements.OfType<IEdmPathExpression>().Any(e => e.Path == property.Name) == true;
        return insertableValue is not null && insertableValue.Value && !notInsertable;
    }

    /// <summary>
    /// Returns false only when the record or the member is absent; a present member that is not a
    /// TEdm throws, so callers can read false as "not annotated".
    /// </summary>
    private bool TryGetValue<TEdm>(IEdmEntitySet set, string annotation, string propertyName, out TEdm val)
        where TEdm : IEdmElement
    {
        val = default!;
        var t = set.GetVocabularyAnnotationRecord(model, annotation)
            ?.FindProperty(propertyName);
        if (t is null) return false;
        if (t.Value is not TEdm edmValue)
            throw PropertyParseException(propertyName);
        val = edmValue;
        return true;
    }

    private bool HasCapability(string term, bool defaultValue)
    {
        // Uses the first annotation found for the term and ignores any others.
        var countRestrictionValue = model.FindVocabularyAnnotations<IEdmVocabularyAnnotation>(entitySet, term)
            .FirstOrDefault();
        if (countRestrictionValue is null) return defaultValue;
        if (countRestrictionValue.Value is not IEdmBooleanValue edmValue)
            throw PropertyParseException(term);
        return edmValue.Value;
    }

    private static ParseException PropertyParseException(string propertyName)
    {
        return new ParseException($"Malformed {propertyName} restriction property");
    }


}
