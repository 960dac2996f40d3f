/*
 * Describes one action type: name, category, allowed places, CLR type, icons for System.Drawing
 * and Eto, and a Create factory.
 */
using System;
using System.Drawing;

namespace Zenranix.Modeler.Microflows.Actions
{
	public interface IMicroflowActionType
	{
		string Name { get; }
		string Category { get; }
		AllowedIn AllowedIn { get; }
		Type ActionType { get; }
		Image CustomIcon { get; }
		Eto.Drawing.Image CustomEtoIcon { get; }
		MicroflowAction Create(ActionActivity container);
	}
}
