/*
 * Logging at four levels, from debug to error, with each call tagged with the member and file it
 * came from.
 */
namespace Zenranix.StudioPro.ExtensionsAPI.Services;

using System;
using System.Runtime.CompilerServices;

public interface ILogService
{
	/// <summary>
	/// memberName and filePath are filled in at the call site by C# caller-info attributes, so
	/// callers normally pass only message.
	/// </summary>
	void Debug(string message, [CallerMemberName] string memberName = "", [CallerFilePath] string filePath = "");
	void Info(string message, [CallerMemberName] string memberName = "", [CallerFilePath] string filePath = "");
	void Warn(string message, [CallerMemberName] string memberName = "", [CallerFilePath] string filePath = "");
	/// <summary>
	/// exception is optional and comes before the caller-info parameters, so those parameters still
	/// take their defaults.
	/// </summary>
	void Error(string message, Exception exception=null, [CallerMemberName] string memberName="", [CallerFilePath] string filePath="");
}
