using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Operations;

/// <summary>
/// Asks the user whether a rename may go on although the new name is already used: those usages
/// would then refer to the renamed element. Each usage is shown as the place that uses the name.
/// </summary>
[Service]
internal class RenamerUI : IRenamerUI
{
	private readonly IDialogs dialogs;

	public RenamerUI(IDialogs dialogs)
	{
		this.dialogs = dialogs;
	}

	public bool ApproveUsageCapture(IEnumerable<Usage> usages)
	{
		var places = usages.Select(usage => usage.Document.TypeAndName()).Distinct().ToList();
		return dialogs.AskWarning("The new name is already used. These places would then refer to the renamed element:\n{0}\n\nDo you want to continue?"
			.I18n(string.Join(Environment.NewLine, places)));
	}
}
