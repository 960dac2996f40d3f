/*
 * One-time conversion that walks every Text storage object in the project and asks each one to
 * remove its duplicate translations.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Texts;

namespace Zenranix.Modeler.Settings.Conversions {
    internal class RemoveDuplicateTranslationsConversion : Projects.Conversions.OneTimeConversionBase {
        public override string Name => "RemoveDuplicateTranslationsConversion";

        public override void Convert(IProject project) {
            foreach (Text text in project.GetAllStorageObjects<Text>()) {
                text.RemoveDuplicateTranslations();
            }
        }
    }
}
