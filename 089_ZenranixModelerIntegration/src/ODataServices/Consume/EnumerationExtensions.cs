/*
 * Reconciles an enumeration's values with a schema enumeration's remote names in two passes. The
 * first pass removes values that have no remote name, whose name is absent from the schema, or
 * that repeat an earlier remote name. The second pass adds a value for each schema name that no
 * remaining value carries.
 */
using Zenranix.Common.Util;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Enumerations;
using Zenranix.Modeler.Integration.DataContract.Schema;

namespace Zenranix.Modeler.Integration.ODataServices.Consume;

internal static class EnumerationExtensions
{
    public static void AlignWithSchema(this Enumerations.Enumeration enumeration, DataContract.Schema.IEnumeration schemaEnumeration)
    {
        var activeLanguageCode = enumeration.GetProject().Settings.LanguageSettings.ActiveLanguage.Code;
        var existingRemoteValues = new List<string>();
        var toRemove = new List<EnumerationValue>();

        foreach (var enumerationValue in enumeration.Values)
        {
            var remoteName = RemoteName(enumerationValue);
            if (remoteName is null)
            {
                toRemove.Add(enumerationValue);
                continue;
            }

            var isNewValue = schemaEnumeration.Values.All(remoteValue => remoteName != remoteValue);
            // This is checked before the Add below, so the first occurrence survives. Example:
            // remote names A, A, B against schema [A] keep the first A, drop the second as a
            // duplicate, and drop B as absent from the schema.
            var isDuplicate = existingRemoteValues.Contains(remoteName);
            existingRemoteValues.Add(remoteName);

            if (isNewValue || isDuplicate)
            {
                toRemove.Add(enumerationValue);
            }
        }

        // Removal runs after the loop so enumeration.Values is not changed while it is being
        // enumerated.
        toRemove.ForEach(v => enumeration.Values.Remove(v));

        schemaEnumeration.Values
            .Where(remoteValue => enumeration.Values.All(value => RemoteName(value) != remoteValue))
            .ForEach(newValue =>
                enumeration.Values.Add(CreateEnumerationValue(enumeration, newValue, activeLanguageCode)));
    }

    private static string? RemoteName(EnumerationValue value)
    {
        return (value.RemoteValue as ODataRemoteEnumerationValue)?.RemoteName;
    }

    private static EnumerationValue CreateEnumerationValue(Enumerations.Enumeration enumeration, string newValue, string activeLanguageCode)
    {
        // The name has invalid characters replaced. RemoteName keeps the raw schema value so the
        // next alignment matches it.
        return new EnumerationValue(enumeration, NameUtil.ReplaceInvalidChars(newValue), newValue, activeLanguageCode)
        {
            RemoteValue = new ODataRemoteEnumerationValue(null) { RemoteName = newValue }
        };
    }
}
