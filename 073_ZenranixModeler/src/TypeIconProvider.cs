using System;
using System.Collections.Generic;
using System.Drawing;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler
{
	/// <summary>
	/// Type icon provider that looks up fixed icons in dictionaries keyed by exact type, which
	/// subclasses supply; the base legacy lookup ignores iconSize.
	/// </summary>
	public abstract class TypeIconProvider : ITypeIconProvider
	{
		protected abstract Dictionary<Type, Eto.Drawing.Image> IconMapping { get; }
		protected abstract Dictionary<Type, Image> LegacyIconMapping { get; }
		
		public virtual int Weight
		{
			// Zero by default; IconManager tries lower weights first.
			get { return 0; }
		}

		public virtual Eto.Drawing.Image GetIcon(Type type)
		{
			return IconMapping.GetOrDefault(type);
		}

		public virtual Image GetLegacyIcon(Type type, IconSize iconSize)
		{
			return LegacyIconMapping.GetOrDefault(type);
		}
	}
}
