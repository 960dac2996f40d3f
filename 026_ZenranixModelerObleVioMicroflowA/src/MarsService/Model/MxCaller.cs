/*
 * Immutable record of a caller's document type and a frequency count, both set once in the
 * constructor.
 */
namespace Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService.Model
{
    public class MxCaller
    {
        public MxCaller(string documentType, int frequency)
        {
            DocumentType = documentType;
            Frequency = frequency;
        }

        public string DocumentType { get; }
        public int Frequency { get; }
    }
}
