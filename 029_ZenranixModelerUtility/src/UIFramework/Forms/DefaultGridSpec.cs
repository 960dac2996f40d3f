/*
 * Form spec base whose Title always throws NotSupportedException.
 */
using System;

namespace Zenranix.Modeler.Utility.UIFramework.Forms
{
	public abstract class DefaultGridSpec : DefaultFormSpec
	{
		public override string Title
		{
			get { throw new NotSupportedException(); }
		}
	}
}
