namespace Zenranix.Modeler.Collaboration
{
	using Newtonsoft.Json;
	using Newtonsoft.Json.Linq;
	using Zenranix.Modeler.Utility;

	/// <summary>
	/// Written from its callers (the collaboration providers): reads a task's response data as a
	/// typed result, so a payload that does not convert is a failure rather than an exception.
	/// </summary>
	public static class JTokenExtensions
	{
		public static Result<T> ToResult<T>(this JToken token)
		{
			try
			{
				var value = token.ToObject<T>();
				return value == null
					? Result.Failure<T>("The response holds no " + typeof(T).Name + ".")
					: Result.Success(value);
			}
			catch (JsonException e)
			{
				return Result.Failure<T>(e);
			}
		}
	}
}
