// Stand-in for the logging interface of the CytaLin.Commons package, which cannot be had here:
// only the members that the project calls.
using System;

namespace CytaLin.Commons.Interfaces
{
	public interface ICytaLin
	{
		void Debug(string message, Exception exception = null);
		void Info(string message);
		void Error(string message, Exception exception = null);
	}
}
