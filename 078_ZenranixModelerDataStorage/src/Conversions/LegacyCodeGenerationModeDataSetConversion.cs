using System.Linq;

using Zenranix.Modeler.Core;
using Zenranix.Modeler.DataStorage.DataSets;
using Zenranix.Modeler.JavaActions.CodeGeneration;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.DataStorage.Conversions
{
	/// <summary>
	/// Sets the legacy code generation mode for the datasets that need it
	/// </summary>
	/// <remarks>
	/// Before Zenranix 6.9 the datasets code generation did some name corrections to avoid getting java key words as variable names.
	/// When upgrading from a lower version to >= 6.9, this upgrade will need to keep working for the old datasets.
	/// Newly created datasets will not need this flag, because the name correction is done while the service is executed.
	/// </remarks>
	internal class LegacyCodeGenerationModeDataSetConversion : OneTimeConversionBase
	{
		public override string Name
		{
			get
			{
				return "LegacyCodeGenerationModeDataSetConversion";
			}
		}

		public override void Convert(IProject project)
		{
			// Only data sets whose source is a JavaDataSetSource get the flag; data sets with any
			// other source are left unchanged.
			foreach (var javaDataSet in from javaDataSet in project.GetAllStorageObjects<DataSet>()
										let javaDataSetSource = javaDataSet.Source as JavaDataSetSource
										where javaDataSetSource != null
										select javaDataSet)
			{
				var javaSource = (JavaDataSetSource)javaDataSet.Source;

				// The flag is recomputed from the current parameter names, so it can be set to
				// false as well as true.
				javaSource.UseLegacyCodeGeneration = FieldNameProvider.RequiresParameterNameCorrection<IDataSetParameter>(project, javaDataSet.Parameters);
			}
		}
	}
}
