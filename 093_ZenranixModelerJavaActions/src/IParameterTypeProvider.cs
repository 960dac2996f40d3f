/*
 * Declares the contracts for Java action parameter types: providers hand out type definitions, and
 * each definition recognizes its own ParameterType, creates one for a parameter, and builds the
 * views that edit the type and a call's value for it.
 */
using System;
using System.Collections.Generic;
using Zenranix.Modeler.JavaActions.CallActions;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Common;

namespace Zenranix.Modeler.JavaActions
{
	[RegisterAll]
	public interface IParameterTypeDefinitionProvider
	{
		IEnumerable<IParameterTypeDefinition> GetParameterTypeDefinitions ();
		int Weight { get; }
	}

	public interface IParameterTypeDefinition
	{
		/// <summary>
		/// Tells whether this definition handles the given parameter type.
		/// </summary>
		Boolean IsFor (ParameterType parameterType);
		ParameterType CreateParameterType (JavaActionParameter container);
		IParameterTypeView CreateTypeView (ParameterType parameterType);
		IParameterValueView CreateValueView (ParameterType parameterType, JavaActionParameterValue parameterValue);
	}

	public interface IParameterTypeView
	{
		String Caption { get; }
		ParameterType ParameterType { get; }
		void CollectControls (IGroup grp, IJavaAction javaAction);
		Boolean OnOKPressed ();
	}

	public interface IParameterValueView
	{
		void CollectControls (IGroup grp, JavaActionCallAction javaActionCallAction);
	}

	internal interface IParameterTypeManager
	{
		IList<IParameterTypeDefinition> GetParameterTypeDefinitions ();
		/// <summary>
		/// Both arguments are annotated as not null.
		/// </summary>
		IParameterValueView CreateParameterValueView ([NotNull] ParameterType parameterType, [NotNull] JavaActionParameterValue parameterValue);
	}

	/// <summary>
	/// The out modifier makes this covariant, so a view for a more specific MxType can be used
	/// where a view of MxType is expected.
	/// </summary>
	internal interface IMxTypeView<out T> where T : MxType
	{
		String Caption { get; }
		T Create ();
		Boolean IsFor (MxType type);
		void CollectControls (IJavaAction javaAction, IGroup grp);
	}
}
