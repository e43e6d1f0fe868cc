// Stand-in for UnityEngine.Debug (the Unity engine is not rebuilt): prints to standard error, and
// keeps errors and exceptions in Engine.Errors.
using System;

namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message) { Console.Error.WriteLine(message); }
		public static void LogError(object message)
		{
			Console.Error.WriteLine("Error: " + message);
			Engine.Errors.Add(message == null ? "null" : message.ToString());
		}
		public static void LogException(Exception exception) { LogError(exception.GetType().Name + ": " + exception.Message + "\n" + exception.StackTrace); }
		public static void DrawLine(Vector3 start, Vector3 end) { }
	}
}
