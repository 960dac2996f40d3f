using System;
using System.Collections.Generic;
using System.Drawing;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler
{
	/// <summary>
	/// Type icon provider that builds each legacy icon for the requested size from a per-type
	/// factory. The sealed empty LegacyIconMapping leaves the base class's fixed-image lookup
	/// unused.
	/// </summary>
	public abstract class MultiScaleIconProvider : TypeIconProvider
	{
		protected abstract Dictionary<Type, Func<IconSize, Image>> LegacyIconWithSizeMapping { get;  }
		public override Image GetLegacyIcon(Type type, IconSize iconSize)
		{
			if (!LegacyIconWithSizeMapping.ContainsKey(type))
			{
				// Null lets IconManager move on to the next provider.
				return null;
			}
			return LegacyIconWithSizeMapping[type](iconSize);
		}
		protected sealed override Dictionary<Type, Image> LegacyIconMapping { get; } = new Dictionary<Type, Image>();
	}
}
