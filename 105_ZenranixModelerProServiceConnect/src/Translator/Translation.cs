/*
 * Text keyed by ObjectId, used both as translate request input and as its result.
 */
namespace Zenranix.Modeler.ProServiceConnector.Translator
{
    public class Translation
    {
        public string ObjectId { get; set; }

        public string Text { get; set; }
    }
}
