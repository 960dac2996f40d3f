/*
 * Immutable pair of display text and code for one language; the status bar drop-down shows
 * Description.
 */
namespace Zenranix.Modeler.Core.View.StatusBars
{
    public class LanguageViewModel
    {
        public string Description { get; }
        public string Code { get; }

        public LanguageViewModel(string description, string code)
        {
            Description = description;
            Code = code;
        }
    }
}
