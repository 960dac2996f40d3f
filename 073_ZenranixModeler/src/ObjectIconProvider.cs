using System;
using System.Drawing;
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler
{
	/// <summary>
	/// Typed base that adapts IObjectIconProvider's object-typed calls to abstract methods taking
	/// TObject.
	/// </summary>
	public abstract class ObjectIconProvider<TObject> : IObjectIconProvider where TObject : class
	{
		public virtual int Weight
		{
			get { return 0; }
		}

		public Type Type
		{
			get { return typeof (TObject); }
		}
		
		public abstract Eto.Drawing.Image GetIcon(TObject obj);

		public abstract Image GetLegacyIcon(TObject obj);

		Eto.Drawing.Image IObjectIconProvider.GetIcon(object obj)
		{
			// The cast runs only when the runtime type equals TObject exactly; a subclass gets
			// null.
			return obj.GetType() != Type ? null : GetIcon((TObject) obj);
		}

		Image IObjectIconProvider.GetLegacyIcon(object obj)
		{
			return obj.GetType() != Type ? null : GetLegacyIcon((TObject)obj);
		}
	}
}
