// Stand-in for the D logging class that ships with the Prime31 plug-ins: error prints to standard error; no log levels or file output.
using System;

public static class D
{
	public static void error(string message) { Console.Error.WriteLine(message); }
}
