/*
 * Finds or creates the module constant that holds one value of a database connection document, and
 * writes a new default value into it inside a model transaction. CreateConstant finds the target
 * module by exact name and asks GetConstant for an existing constant. When none is found, it
 * creates one named after the connection. GetConstant first follows references stored on the
 * connection document, then searches the module's documents by the prefixed name. The commit
 * happens only when something was created or changed.
 */
using Zenranix.DatabaseConnector.Library.Enums;
using Zenranix.DatabaseConnector.Library.Exceptions;
using Zenranix.DatabaseConnector.Library.Utilities;
using Zenranix.StudioPro.ExtensionsAPI.Model;
using Zenranix.StudioPro.ExtensionsAPI.Model.Constants;
using Zenranix.StudioPro.ExtensionsAPI.Model.DatabaseConnector;
using Zenranix.StudioPro.ExtensionsAPI.Model.Projects;

namespace Zenranix.DatabaseConnector.Extension;

public class ConstantDocument
{
    private readonly IModel model;
    private readonly string moduleName;

    public ConstantDocument(IModel aModel, string aModuleName)
    {
        model = aModel;
        moduleName = aModuleName;
    }

    public DocumentConstantStatus CreateConstant(string aConstantName, string aDefaultValue,
        IDatabaseConnection aDatabaseConnectionDocument)
    {
        // Stays NotFound when an existing constant already equals aDefaultValue, so nothing is
        // written or committed and NotFound is returned even though the constant exists.
        DocumentConstantStatus constantStatus = DocumentConstantStatus.NotFound;
        using (var transaction = model.StartTransaction("Started"))
        {
            foreach (var module in model.Root.GetModules().ToList())
            {
                if (module.Name.Equals(moduleName))
                {
                    var constant = GetConstant(module, aConstantName, aDatabaseConnectionDocument);

                    if (constant == null)
                    {
                        constant = model.Create<IConstant>();
                        // The name is connection name, underscore, constant name: connection MyDb
                        // with DBSource gives MyDb_DBSource, the same name GetConstant falls back
                        // to, so a later lookup finds it.
                        constant.Name = aDatabaseConnectionDocument.Name + "_" + aConstantName;
                        module.AddDocument(constant);
                        constantStatus = DocumentConstantStatus.Created;
                    }
                    else if (constant.DefaultValue != aDefaultValue)
                    {
                        constantStatus = DocumentConstantStatus.Updated;
                    }

                    if (constantStatus != DocumentConstantStatus.NotFound)
                    {
                        constant.DefaultValue = aDefaultValue;
                        transaction.Commit();
                    }

                    return constantStatus;
                }
            }

            // Reached only when no module's Name equals moduleName exactly; the message is the key
            // E025 joined with the constant and module names.
            throw new MxCreateConstantException(
                MessageUtils.JoinWithComma("E025", aConstantName, moduleName));
        }
    }

    /// <summary>
    /// A reference held on the connection document wins; the prefixed-name search covers only the
    /// module passed in.
    /// </summary>
    public static IConstant GetConstant(IModule module, string aConstantName, IDatabaseConnection aDatabaseConnectionDocument)
    {
        var c = GetConstantFromDocument(aConstantName, aDatabaseConnectionDocument);
        if (c == null)
        {
            aConstantName = aDatabaseConnectionDocument.Name + "_" + aConstantName;
            return GetConstantFromDocumentModule(module, aConstantName);
        }
        return c;
    }

    private static IConstant? GetConstantFromDocument(string aConstantName, IDatabaseConnection aDatabaseConnectionDocument)
    {
        // The three fixed names map to the document's own fields; any other name is matched
        // against additional property keys.
        if (aConstantName.Equals("DBSource") && aDatabaseConnectionDocument.ConnectionString != null)
        {
            return aDatabaseConnectionDocument.ConnectionString.Resolve();
        }

        if ((aConstantName.Equals("DBUsername")) && aDatabaseConnectionDocument.UserName != null)
        {
            return aDatabaseConnectionDocument.UserName.Resolve();
        }

        if (aConstantName.Equals("DBPassword") && aDatabaseConnectionDocument.Password != null)
        {
            return aDatabaseConnectionDocument.Password.Resolve();
        }

        // Keys match exactly; a match whose value is not an IValueAsConstant, or has no Value, is
        // skipped, so the first resolvable match is returned.
        foreach (var additionalProperty in aDatabaseConnectionDocument.GetAdditionalProperties())
        {
            if (additionalProperty.Key.Equals(aConstantName))
            {
                if (additionalProperty.Value is IValueAsConstant valueAsConstant)
                {
                    if(valueAsConstant.Value != null)
                        return valueAsConstant.Value.Resolve();
                }
            }
        }

        return null;
    }

    private static IConstant? GetConstantFromDocumentModule(IModule module, string aConstantName)
    {
        foreach (var document in module.GetDocuments())
        {
            if (document is IConstant constant)
            {
                if (document.Name.Equals(aConstantName))
                {
                    return constant;
                }
            }
        }

        return null;
    }
}
