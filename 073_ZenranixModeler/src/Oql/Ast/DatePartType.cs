/*
 * Lists the date and time parts, from year down to millisecond, a query can reference.
 */
namespace Zenranix.Modeler.Oql.Ast;

public enum DatePartType
{
	Year,
	Quarter,
	Month,
	DayOfYear,
	Day,
	Week,
	Weekday,
	Hour,
	Minute,
	Second,
	Millisecond
}
