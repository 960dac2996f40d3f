/*
 * Writes a string-valued additional property onto a database connection document inside one model
 * transaction. If the key is absent, it adds a new property; otherwise it overwrites the existing
 * text. The transaction is committed only when something actually changed.
 */
using System.Linq;
using Zenranix.StudioPro.ExtensionsAPI.Model;
using Zenranix.StudioPro.ExtensionsAPI.Model.Constants;
using Zenranix.StudioPro.ExtensionsAPI.Model.DatabaseConnector;

namespace Zenranix.DatabaseConnector.Extension.Services;

public class MxAdditionalPropertyService
{
    private readonly IDatabaseConnection _databaseConnection;
    private readonly IModel _model;

    public MxAdditionalPropertyService(IDatabaseConnection databaseConnection, IModel model)
    {
        _databaseConnection = databaseConnection;
        _model = model;
    }

    public void CreateOrUpdateProperty(string aKey, string aValue)
    {
        // Keys match by case-sensitive ordinal equality, and the first match wins if several
        // properties share a key.
        var existingAdditionalProperty = _databaseConnection.GetAdditionalProperties()
            .FirstOrDefault(property => property.Key.Equals(aKey));
        var isPropertyUpdated = false;
        using (var transaction = _model.StartTransaction($"Update {aKey} Name"))
        {
            if (existingAdditionalProperty == null)
            {
                existingAdditionalProperty = CreateAdditionalProperty(aKey, aValue);
                _databaseConnection.AddAdditionalProperty(existingAdditionalProperty);
                isPropertyUpdated = true;
            }
            else
            {
                // An existing property whose value is not a plain string value is left untouched,
                // as is one that already holds the same text.
                if (existingAdditionalProperty.Value is IValueAsString valueAsString &&
                    !aValue.Equals(valueAsString.Value))
                {
                    valueAsString.Value = aValue;
                    isPropertyUpdated = true;
                }
            }

            // Commit runs only when a property was added or its text really changed.
            if (isPropertyUpdated) transaction.Commit();
        }
    }

    /// <summary>
    /// Builds the property and its string value through the model factory. The result is not
    /// attached to anything until the caller adds it to the connection.
    /// </summary>
    private IAdditionalProperty CreateAdditionalProperty(string aKey, string aValue)
    {
        var additionalProperty = _model.Create<IAdditionalProperty>();
        var valueAsString = _model.Create<IValueAsString>();
        valueAsString.Value = aValue;
        additionalProperty.Key = aKey;
        additionalProperty.Value = valueAsString;
        return additionalProperty;
    }
}
