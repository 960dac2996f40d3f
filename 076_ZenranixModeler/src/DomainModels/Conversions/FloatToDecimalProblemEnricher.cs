/*
 * Attaches a "fix all" action to a problem. When the user runs it and confirms a warning, every
 * float-to-decimal converter is applied to every storage object in the project. The whole pass
 * runs in one global transaction, inside a progress display that reports one step per object.
 * After the transaction, the project raises its structure-changed event.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.Tasks;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.ModelerCore;
using Zenranix.Modeler.Properties;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.UIFramework.Progress;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Progress;

namespace Zenranix.Modeler.DomainModels.Conversions
{
	[Service]
	class FloatToDecimalProblemEnricher : IFloatToDecimalProblemEnricher
	{
		private readonly IDialogs dialogs;
		private readonly IProjectManager projectManager;
		private readonly IEnumerable<IFloatToDecimalObjectConverter> converters;

		public FloatToDecimalProblemEnricher(IDialogs dialogs, IProjectManager projectManager, IEnumerable<IFloatToDecimalObjectConverter> converters)
		{
			this.dialogs = dialogs;
			this.projectManager = projectManager;
			this.converters = converters;
		}

		public void AddTask(IProblem problem)
		{
			problem.AddTasks(t => t.RegisterAction(Resources.FixAllFloatMessage, Result.Success((Action)(Convert))));
		}

		private void Convert()
		{
			// Any answer other than Convert aborts, including the default, Cancel.
			if (dialogs.AskWarning(Resources.FloatToDecimalConversionWarning, DecimalAnswer.Cancel) != DecimalAnswer.Convert)
			{
				return;
			}
			IProject project = projectManager.Project.ThrowIfNull();
			GlobalTransactionManager.Do("convert items of type 'Currency' or 'Float' to 'Decimal'", () =>
			{
				ProgressUtil.Do(
					true, false,
					info =>
					{
						info.ReportMessage("Converting...");
						ConvertToDecimal(projectManager.Project, info);
					}
				);
			});
			// Raised only after the transaction has finished, on the project captured before it
			// started.
			project.RaiseStructureChanged();
		}

		private enum DecimalAnswer
		{
			[System.ComponentModel.Description("Convert all to Decimal")]
			Convert,
			Cancel
		}

		private void ConvertToDecimal(IProject project, IProgressInfo info)
		{
			// The list is materialized so its count can drive progress. With 200 objects, the
			// reports run 1/200 through 200/200.
			var storageObjects = project.GetAllStorageObjects<IStorageObject>().ToList();
			var i = 0;
			foreach (var storageObject in storageObjects)
			{
				// Each converter sees each object and decides for itself whether to change it.
				foreach (var converter in converters)
				{
					converter.ConvertFloatToDecimal(storageObject);
				}
				info.ReportProgress(++i, storageObjects.Count);
			}
		}
	}
}
