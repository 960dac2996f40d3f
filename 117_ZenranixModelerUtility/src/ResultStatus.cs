/*
 * Internal two-valued status; Successful is 0, so the default value is Successful.
 */
namespace Zenranix.Modeler.Utility {

    internal enum ResultStatus { Successful, Failed }
    
}
