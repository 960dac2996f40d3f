/*
 * Pairs a header name with the function that validates its value.
 */
using System;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Settings
{
    public class HeaderInfo
    {
        public HeaderInfo(string name, Func<string, Validation> validate)
        {
            Name = name;
            Validate = validate;
        }
        
        public string Name { get; }
        
        public Func<string, Validation> Validate { get; } 
    }
}
