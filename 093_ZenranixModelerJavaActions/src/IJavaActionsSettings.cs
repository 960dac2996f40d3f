/*
 * Holds the project-wide switch for generating parameter postfixes.
 */
using Zenranix.Modeler.UIFramework;

namespace Zenranix.Modeler.JavaActions
{
	public interface IJavaActionsSettings
	{
		bool GeneratePostfixesForParameters { get; set; }
	}
}
