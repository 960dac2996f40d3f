/*
 * Extends IRange with one SingleObject flag whose declared default is false.
 */
using System.ComponentModel;

namespace Zenranix.StudioPro.ExtensionsAPI.Model.Microflows
{
	public interface IConstantRange : IRange
	{
		[DefaultValue(false)]
		bool SingleObject { get; set; }
	}
}
