/*
 * Declares ConvertFloatToDecimal on one storage object; the interface carries the RegisterAll
 * attribute.
 */
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.DomainModels.Conversions
{
    [RegisterAll]
    public interface IFloatToDecimalObjectConverter
    {
        void ConvertFloatToDecimal(IStorageObject obj);
    }
}
