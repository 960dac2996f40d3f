/*
 * Language as exposed to callers; its Code is what the translate request sends.
 */
namespace Zenranix.Modeler.ProServiceConnector.Translator
{
    public class Language
    {
        public string Code { get; set; }

        public string Name { get; set; }
    }
}
