/*
 * Writes a microflow expression, which may be null, to a JsonWriter, with an optional function
 * that translates variable names. WriteAnd combines two writes into one.
 */
using System;
using Zenranix.Common;
using Newtonsoft.Json;

namespace Zenranix.Modeler.Microflows.Expressions;

public interface IExpressionWriter {
    void Write([CanBeNull] MicroflowExpression? expression, JsonWriter writer, Func<string, string>? variableTranslator = null);
    /// <summary>
    /// leftAction and rightAction each receive a JsonWriter to write their operand.
    /// </summary>
    void WriteAnd(Action<JsonWriter> leftAction, Action<JsonWriter> rightAction, JsonWriter writer);
}
