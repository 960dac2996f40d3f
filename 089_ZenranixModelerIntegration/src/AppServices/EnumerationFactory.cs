using System;
using System.Drawing;
using Zenranix.Modeler.Enumerations;
using Zenranix.Modeler.Images;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Projects;
using System.IO;
using System.Linq;
using System.Text;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.Integration.AppServices
{
	/// <summary>
	/// Builds enumerations, their images and conversion microflows from service enumeration
	/// definitions.
	/// </summary>
	internal static class EnumerationFactory
	{
		// convert list of "newMsd" Enumerations to Enumeration documents in the given module, with the given GUID base
		public static void CreateEnumerations(Module connectorModule, MsdEnumerationContainer enumerations, Guid guidBase)
		{
			// Get the default Language code, we have to set it explicitly as it can possibly be NULL, or the wrong type altogether.
			var defaultLanguageCode = connectorModule.GetProject().Settings.LanguageSettings.DefaultLanguageCode;

			// Each enumeration is added to the module before its microflows are built, because
			// those microflows take their return and parameter types from it.
			foreach (var newMsdEnumeration in enumerations.MsdEnumerations)
			{
				// create the enumeration
				var enumeration = new Enumeration(connectorModule, newMsdEnumeration.Name);

				// Values are added in the source order, and that order also sets the order of the
				// branches in both conversion expressions.
				foreach (var newMsdEnumerationValue in newMsdEnumeration.Values)
				{
					// note - even if there no translations the name is used as the caption
					var caption = newMsdEnumerationValue.Translations.FirstOrDefault()?.Caption ?? newMsdEnumerationValue.Name;
					
					// create the value
					var value = new EnumerationValue(enumeration, newMsdEnumerationValue.Name, caption);

					// if no translations are supplied then name is used instead
					foreach (var translation in newMsdEnumerationValue.Translations)
					{
						// A later translation with the same language code overwrites an earlier
						// one.
						value.CaptionText.Set(translation.LanguageCode, translation.Caption);
					}

					// If we haven't set any translation, then force use of the name of the Enumeration Value by setting that as the Translation
					// for the Default language
					if (value.CaptionText.FindTranslation(defaultLanguageCode) == null)
					{
						// If no translation exists for the default language, the first caption (or
						// the value name) is used. With no translations at all, that is the name.
						value.CaptionText.Set(defaultLanguageCode, caption);
					}

					// store image
					var imageName = string.Format("{0}_{1}", enumeration.Name, value.Name);
					// An empty base64 string decodes to no bytes and leaves ImageId null. Invalid
					// base64 throws a FormatException and stops the whole import.
					value.ImageId = CreateMxImage(connectorModule, newMsdEnumerationValue.Base64image, imageName);

					// calculate guid for the enumeration value
					var guid = new Guid(newMsdEnumerationValue.Guid);
					// Deriving the ID from the source GUID and guidBase gives the same ID on every
					// import, so repeated imports stay stable.
					value.ID = GuidUtil.Create(guid, guidBase + "EnumerationValueID");

					// add to the enumeration itself
					enumeration.Values.Add(value);
				}

				// calculate the guid 
				var enumerationGuid = new Guid(newMsdEnumeration.Guid);

				// it derived in a fixed way from the base
				enumeration.ID = GuidUtil.Create(enumerationGuid, guidBase + "EnumerationID");

				// add to the module
				connectorModule.AddDocument(enumeration, false, false);

				// the to/from string microflows
				CreateConversionMicroflows(connectorModule, enumeration);
			}
		}

		// store a base64 encoded image in the module's image collection
		static ImageIdentifier CreateMxImage(Module connectorModule, string base64image, string name)
		{
			// Get the first MxImageCollection in the module, or create one if there is none.
			var imageCollection = connectorModule.GetDocuments<MxImageCollection>(false).FirstOrDefault();
			// Images reuse the first existing collection, so only one "Images" collection gets
			// created.
			if (imageCollection == null)
			{
				imageCollection = new MxImageCollection(connectorModule, "Images");
				connectorModule.AddDocument(imageCollection, false, false);
			}

			// Decode the image from its base64 string, and convert to an Image.
			var imageBytes = Convert.FromBase64String(base64image);

			// If we have no image data, then there is nothing to set.
			if (imageBytes.Length == 0)
				return null;

			// Image.FromStream throws ArgumentException when the bytes are not a readable image.
			var image = Image.FromStream(new MemoryStream(imageBytes));

			// Create a new MxImage with the correct name and image and add it to the collection
			var mxImage = new MxImage(imageCollection, name, image);
			imageCollection.AddImage(mxImage);

			// Return the ImageIdentifier of the added mxImage
			return mxImage.Identifier;
		}
		
		// create the microflows that convert Enumerations to/from Strings
		static void CreateConversionMicroflows(Module module, Enumeration enumeration)
		{
			// The names become <Enumeration>ToString and <Enumeration>FromString, so two
			// enumerations with the same name would produce clashing microflow names.
			CreateToStringMicroflow(module, enumeration);
			CreateFromStringMicroflow(module, enumeration);
		}

		// create the microflow to convert an Enumeration to a String
		static void CreateToStringMicroflow(Module module, Enumeration enumeration)
		{
			// The microflow is added to the module before Init and before its objects are built.
			var microflow = new Microflow(module, enumeration.Name + "ToString");
			module.AddDocument(microflow, false, false);
			
			microflow.Init();
			microflow.ReturnType = DataType.String;

			// Create the input parameter
			var parameter = new MicroflowParameter(microflow.ObjectCollection, new Point(0, 0), "enumeration", DataType.FromEnumeration(enumeration));
			microflow.ObjectCollection.AddMicroflowObject(parameter);

			var expression = new StringBuilder();
			foreach (EnumerationValue value in enumeration.Values)
			{
				var fqValue = string.Format("{0}.{1}.{2}", module.Name, enumeration.Name, value.Name);
				// Builds a chain such as "if (M.E.A = $enumeration) then toString(M.E.A) else …
				// empty". An input that matches no value falls through to empty.
				expression.Append($"if ({fqValue} = ${"enumeration"}) then toString({fqValue}) else\n");
			}
			expression.Append($"empty");

			// First() relies on Init having created an end event and throws if it did not.
			var end = microflow.ObjectCollection.Objects.OfType<EndEvent>().First();
			end.ReturnValue = MicroflowExpression.FromString(expression.ToString());

			// Postprocess
			new Postprocessor().Postprocess(microflow);
		}

		// create the microflow to convert a String to an Enumeration
		static void CreateFromStringMicroflow(Module module, Enumeration enumeration)
		{
			var microflow = new Microflow(module, enumeration.Name + "FromString");
			module.AddDocument(microflow, false, false);

			microflow.Init();
			microflow.ReturnType = DataType.FromEnumeration(enumeration);

			// Create the input parameter
			var parameter = new MicroflowParameter(microflow.ObjectCollection, new Point(0, 0), "string", DataType.String);
			microflow.ObjectCollection.AddMicroflowObject(parameter);

			var expression = new StringBuilder();
			foreach (EnumerationValue value in enumeration.Values)
			{
				var fqValue = string.Format("{0}.{1}.{2}", module.Name, enumeration.Name, value.Name);
				// Matching is exact string equality against each toString value, and the first
				// matching branch wins.
				expression.Append($"if (toString({fqValue}) = ${"string"}) then {fqValue} else\n");
			}
			expression.Append($"empty");

			// First() relies on Init having created an end event and throws if it did not.
			var end = microflow.ObjectCollection.Objects.OfType<EndEvent>().First();
			end.ReturnValue = MicroflowExpression.FromString(expression.ToString());

			// Postprocess
			new Postprocessor().Postprocess(microflow);
		}
	}
}
