namespace Zenranix.Modeler.WebEditors.SdkEditors;

/// <summary>
/// Represents a set of configurable options for SdkWriter.
/// </summary>
/// <property name="IncludeQualifiedName">Whether to include the "$QualifiedName" property.</property>
/// <property name="IncludePartialProperty">Whether to include the "$Partial" property.</property>
/// <property name="UseSpecialPropertyNamesForContainerInfo">Whether to use "$ContainerID" and "$ContainerProperty" for model unit properties instead of "containerId" and "containmentName".</property>
/// <property name="FlattenUnitContentsIntoUnitObject">Whether to "flatten" all model unit contents into the model unit object itself instead of a "contents" property.</property>
public class SdkWriterOptions
{
    public bool IncludeQualifiedName { get; set; }
    public bool IncludePartialProperty { get; set; }
    public bool UseSpecialPropertyNamesForContainerInfo { get; set; }
    public bool FlattenUnitContentsIntoUnitObject { get; set; }
}
