// Stand-in: a plain ICytaLin that writes each line, with its level and exception, to the
// console's error stream. Used by the example and the tests.
using CytaLin.Commons.Interfaces;
using System;

namespace CytaLin.Commons
{
	public class ConsoleLog : ICytaLin
	{
		public void Debug(string message, Exception exception = null) => Write("DEBUG", message, exception);
		public void Info(string message) => Write("INFO", message, null);
		public void Error(string message, Exception exception = null) => Write("ERROR", message, exception);

		private static void Write(string level, string message, Exception exception)
		{
			Console.Error.WriteLine(exception == null ? $"{level} {message}" : $"{level} {message} {exception}");
		}
	}
}
