/*
 * Pairs a variable name with a callback that receives a replacement name.
 */
using System;

namespace Zenranix.StudioPro.ExtensionsAPI.Model.Microflows;

public sealed record VariableUsage(string VariableName, Action<string> UpdateVariableName);
