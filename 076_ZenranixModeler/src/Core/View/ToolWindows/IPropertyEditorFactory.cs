/*
 * Creates an instance of a type; the attribute keeps the type's public parameterless constructor
 * from being trimmed.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace Zenranix.Modeler.Core.View.ToolWindows
{
	internal interface IPropertyEditorFactory
	{
		object CreateInstance([DynamicallyAccessedMembers(DynamicallyAccessedMemberTypes.PublicParameterlessConstructor)] Type type);
	}
}
