/*
 * Switches float typing to decimal typing on the storage objects passed in, covering code action
 * return types and basic parameter types; it is offered as a service for the float-to-decimal
 * conversion interface.
 */
using System;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.DomainModels.Conversions;

namespace Zenranix.Modeler.CodeActions
{
    [Service]
    internal class CodeActionFloatToDecimalConverter : IFloatToDecimalObjectConverter
    {
        public void ConvertFloatToDecimal(IStorageObject obj)
        {
            // Only a float return type or a float parameter type is replaced, each with a new
            // DecimalType built from null; a null object, any other object or any non-float type
            // matches no case and is left unchanged.
            switch (obj)
            {
                case CodeAction ca when ca.ReturnType is FloatType:
                    ca.ReturnType = new DecimalType(null);
                    break;

                case BasicParameterType bpt when bpt.Type is FloatType:
                    bpt.Type = new DecimalType(null);
                    break;
            }
        }

    }
}
