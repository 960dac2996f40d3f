/*
 * Holds one enumeration value's display caption and its model name.
 */
namespace Zenranix.Modeler.StartFromSpreadsheet.Model;

public class EnumerationValue
{
    public EnumerationValue(string caption, string name)
    {
        Caption = caption;
        Name = name;
    }

    public string Caption { get; }
    public string Name { get; }
}
