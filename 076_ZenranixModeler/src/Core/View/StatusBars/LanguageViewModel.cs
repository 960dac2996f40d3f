/*
 * Holds a language's display description together with its code, both set once in the constructor.
 */
namespace Zenranix.Modeler.Core.View.StatusBars
{
    public class LanguageViewModel
    {
        public LanguageViewModel(string description, string code)
        {
            Description = description;
            Code = code;
        }

        public string Description { get; }

        public string Code { get; }
    }
}
