/*
 * Immutable pairing of an integer length value with the unit it is measured in.
 */
namespace Zenranix.Modeler.WebUI.Forms.Common
{
    public readonly struct QualifiedLength
    {
        public QualifiedLength(int value, UnitEnum unit)
        {
            Value = value;
            Unit = unit;
        }

        public int Value { get; }

        public UnitEnum Unit { get; }
    }
}
