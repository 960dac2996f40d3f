/*
 * Bundles an IPropertyInfo and an IPropertiesObject into one IPropertyContext value.
 */
namespace Zenranix.Modeler.Core.View.ToolWindows;

using Zenranix.Modeler.UIFramework.Properties;

/// <summary>
/// Being a record, two contexts are equal when both parts are equal.
/// </summary>
internal record PropertyContext(IPropertyInfo PropertyInfo, IPropertiesObject PropertiesObject) : IPropertyContext;
