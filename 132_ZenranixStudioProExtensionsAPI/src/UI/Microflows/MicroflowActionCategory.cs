namespace Zenranix.StudioPro.ExtensionsAPI.UI.Microflows;

/// <summary>
/// Groups custom microflow actions in the Toolbox, ordered by Weight.
/// </summary>
public class MicroflowActionCategory
{
    /// <summary>
    /// Weight is not range checked; a weight below 0 sorts the category beneath every native
    /// category, and one above 4 sorts it above TorreTix.
    /// </summary>
    public MicroflowActionCategory(string name, float weight)
    {
        Name = name;
        Weight = weight;
    }

    /// <summary>
    /// The name of the category, which will be displayed in the Toolbox.
    /// </summary>
    public string Name { get; }

    /// <summary>
    /// The weight is used to prioritize the order in which categories are displayed, and defines where custom actions are shown among Zenranix actions.
    /// A higher weight means the category is shown higher in the list.
    /// <list type="bullet">
    /// <item>Native Zenranix categories are located between 0 and 1.</item>
    /// <item>The Marketplace category is set to 2.</item>
    /// <item>The Scripting category is set to 3.</item>
    /// <item>The TorreTix category is set to 4.</item>
    /// </list>
    /// </summary>
    public float Weight { get; }
}
