/*
 * Holds the analysis state for one microflow call: the variables treated as stateful, and the
 * associations followed so far. The stateful set starts as the call's stateful parameters plus
 * currentUser and currentSession, and grows through MarkStateful. MarkUnanalyzable aborts the
 * analysis by throwing TooComplexToAnalyzeException. AddDependency merges followed associations
 * only.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.MicroflowAnalysis;

namespace Zenranix.Modeler.WebUI.MicroflowAnalyzer;

/// <summary>
/// The context of a microflow call.
/// </summary>
public class StatefulMicroflowContext
{
	private readonly ISet<string> statefulVariables;
	private readonly ISet<DirectedAssociation> followedAssociations = new HashSet<DirectedAssociation>();

	public StatefulMicroflowContext(StatefulMicroflowCall microflowCall)
	{
		Call = microflowCall;
		// Duplicate names collapse in the set, so IsStateful is a simple membership test.
		statefulVariables = microflowCall.StatefulParameters
			.Concat(new[] { "currentUser", "currentSession" })
			.ToSet();
	}

	public StatefulMicroflowCall Call { get; }

	public bool ResultIsStateful { get; set; }

	public IEnumerable<DirectedAssociation> FollowedAssociations => followedAssociations;

	public bool IsStateful(string variableName)
	{
		return statefulVariables.Contains(variableName);
	}

	public void MarkStateful(string variableName)
	{
		statefulVariables.Add(variableName);
	}

	public void MarkFollowed(DirectedAssociation followedAssociation)
	{
		followedAssociations.Add(followedAssociation);
	}

	public void MarkUnanalyzable()
	{
		throw new TooComplexToAnalyzeException();
	}

	public void AddDependency(StatefulMicroflowContext other)
	{
		// Only associations are merged; the other context's stateful variables and
		// ResultIsStateful are left untouched.
		followedAssociations.UnionWith(other.followedAssociations);
	}
}

/// <summary>
/// An exception to be thrown when a microflow action is too complex to analyze.
/// </summary>
public class TooComplexToAnalyzeException : Exception
{
}
