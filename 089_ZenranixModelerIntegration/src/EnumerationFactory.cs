/*
 * Turns the enumeration definitions in an MsdEnumerationContainer into modeler enumerations inside
 * a connector module. Each value gets its captions, an optional image from base64 data and an ID
 * computed from its source Guid and guidBase. Each finished enumeration is added to the module and
 * then gets two generated microflows that convert between the enumeration and its string form.
 * Images go into the module's first image collection, which is created if the module has none.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Enumerations;
using Zenranix.Modeler.Images;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.Integration
{
    static internal class EnumerationFactory
    {
        /// <summary>
        /// IDs come from GuidUtil.Create, using each source Guid and guidBase plus a suffix, with
        /// separate suffixes for enumerations and values. A Guid string that is not valid Guid text
        /// makes new Guid throw and stops the loop, leaving earlier enumerations in the module.
        /// </summary>
        public static void CreateEnumerations(Module connectorModule, MsdEnumerationContainer enumerations, Guid guidBase)
        {
            string defaultLanguageCode = connectorModule.GetProject().Settings.LanguageSettings.DefaultLanguageCode;
            foreach (MsdEnumeration msdEnumeration in enumerations.MsdEnumerations)
            {
                Enumeration enumeration = new Enumeration(connectorModule, msdEnumeration.Name);
                foreach (MsdEnumerationValue enumerationValue in msdEnumeration.Values)
                {
                    // The first translation's caption goes to the constructor; a value with no
                    // translations uses its name, so Red with none gets the caption Red.
                    string caption = enumerationValue.Translations.FirstOrDefault()?.Caption ?? enumerationValue.Name;
                    EnumerationValue mpEnumerationValue = new EnumerationValue(enumeration, enumerationValue.Name, caption, defaultLanguageCode);
                    foreach (MsdText msdText in enumerationValue.Translations)
                    {
                        mpEnumerationValue.CaptionText.Set(msdText.LanguageCode, msdText.Caption);
                    }
                    //Add caption for default language if not set already
                    if (mpEnumerationValue.CaptionText.FindTranslation(defaultLanguageCode) == null)
                    {
                        mpEnumerationValue.CaptionText.Set(defaultLanguageCode, caption);
                    }

                    // Image names join the enumeration and value names, for example Color_Red.
                    string name = enumeration.Name + "_" + mpEnumerationValue.Name;
                    mpEnumerationValue.ImageId = CreateMxImage(connectorModule, enumerationValue.Base64image, name);

                    Guid enumerationValueGuid = new Guid(enumerationValue.Guid);
                    mpEnumerationValue.ID = GuidUtil.Create(enumerationValueGuid, guidBase.ToString() + "EnumerationValueID");

                    enumeration.Values.Add(mpEnumerationValue);
                }
                Guid enumerationGuid = new Guid(msdEnumeration.Guid);
                enumeration.ID = GuidUtil.Create(enumerationGuid, guidBase.ToString() + "EnumerationID");
                // The enumeration is added only after all its values are built, and before the
                // microflows that refer to it are generated.
                connectorModule.AddDocument(enumeration, false, false, true);
                CreateConversionMicroflows(connectorModule, enumeration);
            }
        }

        private static ImageIdentifier CreateMxImage(Module connectorModule, string base64image, string name)
        {
            // Reuses the module's first image collection. If there is none, a collection named
            // Images is created and added, even when the image data later turns out to be empty.
            MxImageCollection collection = connectorModule.GetDocuments<MxImageCollection>(false).FirstOrDefault();
            if (collection == null)
            {
                collection = new MxImageCollection(connectorModule, "Images");
                connectorModule.AddDocument(collection, false, false, true);
            }

            byte[] array = Convert.FromBase64String(base64image);
            // Zero decoded bytes mean no image, so the value's ImageId is null.
            if (array.Length == 0) return null;

            Image image = Image.FromStream(new MemoryStream(array));
            MxImage mxImage = new MxImage(collection, name, array, Zenranix.Modeler.Images.MxImageFormatProvider.GetImageFormat(array));
            collection.AddImage(mxImage);
            return mxImage.Identifier;
        }

        private static void CreateConversionMicroflows(Module module, Enumeration enumeration)
        {
            CreateToStringMicroflow(module, enumeration);
            CreateFromStringMicroflow(module, enumeration);
        }

        private static void CreateToStringMicroflow(Module module, Enumeration enumeration)
        {
            Microflow microflow = new Microflow(module, enumeration.Name + "ToString");
            module.AddDocument(microflow, false, false, true);
            microflow.Init();
            microflow.ReturnType = DataType.String;

            MicroflowParameter microflowParameter = new MicroflowParameter(microflow.ObjectCollection, Location.Empty, "enumeration", DataType.FromEnumeration(enumeration));
            microflow.ObjectCollection.AddMicroflowObject(microflowParameter);

            StringBuilder expressionBuilder = new StringBuilder();
            foreach (EnumerationValue enumValue in enumeration.Values)
            {
                string enumValueString = module.Name + "." + enumeration.Name + "." + enumValue.Name;
                // Builds one nested if per value. For module M with values Red and Blue, the text
                // is "if (M.Color.Red = $enumeration) then toString(M.Color.Red) else", the same
                // line for Blue, then "empty". With no values, "empty" is the whole expression.
                expressionBuilder.Append("if (" + enumValueString + " = $enumeration) then toString(" + enumValueString + ") else\n");
            }
            expressionBuilder.Append("empty");
            // First throws if the object collection holds no EndEvent, so this relies on Init
            // having created one.
            microflow.ObjectCollection.Objects.OfType<EndEvent>().First().ReturnValue = MicroflowExpression.FromString(expressionBuilder.ToString());
            // Postprocessing runs after the return expression is set, so it sees the finished
            // microflow.
            Zenranix.Modeler.Projects.Postprocessing.Postprocessor.PostprocessElementTreeStatic(microflow);
        }

        private static void CreateFromStringMicroflow(Module module, Enumeration enumeration)
        {
            Microflow microflow = new Microflow(module, enumeration.Name + "FromString");
            module.AddDocument(microflow, false, false, true);
            microflow.Init();
            microflow.ReturnType = DataType.FromEnumeration(enumeration);

            MicroflowParameter microflowParameter = new MicroflowParameter(microflow.ObjectCollection, Location.Empty, "string", DataType.String);
            microflow.ObjectCollection.AddMicroflowObject(microflowParameter);

            StringBuilder expressionBuilder = new StringBuilder();
            foreach (EnumerationValue enumValue in enumeration.Values)
            {
                string enumValueString = module.Name + "." + enumeration.Name + "." + enumValue.Name;
                // The reverse lookup compares toString of each value with $string and returns the
                // first value that matches, or empty when none does.
                expressionBuilder.Append("if (toString(" + enumValueString + ") = $string) then " + enumValueString + " else\n");
            }
            expressionBuilder.Append("empty");
            microflow.ObjectCollection.Objects.OfType<EndEvent>().First().ReturnValue = MicroflowExpression.FromString(expressionBuilder.ToString());
            Zenranix.Modeler.Projects.Postprocessing.Postprocessor.PostprocessElementTreeStatic(microflow);
        }
    }
}
