namespace Zenranix.StudioPro.ExtensionsAPI.Model.ExcelDataImporter;

/// <summary>
/// The contents of a data importer template: Excel sheets or one CSV sheet.
/// </summary>
public interface ITemplateContents : IElement
{
}

/// <summary>
/// Refers to a sheet or a column by index or by name.
/// </summary>
public interface IReference : IElement
{
    /// <summary>
    /// Finds what the reference points to; null when it no longer exists.
    /// </summary>
    IElement? Resolve();
}
