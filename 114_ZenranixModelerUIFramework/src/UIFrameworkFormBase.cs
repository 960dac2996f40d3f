/*
 * Base for dialogs built from an IFormSpec: the constructor rejects a null spec, and MaxHeight
 * reads the spec's MaxFormHeight on each access.
 */
using System;
using Zenranix.Modeler.Utility;
using Zenranix.Common;

namespace Zenranix.Modeler.UIFramework
{
	public class UIFrameworkFormBase : DialogBase
	{
		protected IFormSpec FormSpec { get; }

		protected override int MaxHeight { get => FormSpec.MaxFormHeight; }

		protected UIFrameworkFormBase([NotNull] IFormSpec formSpec) 
		  => FormSpec = formSpec ?? throw new ArgumentNullException(nameof(formSpec));
	}
}
