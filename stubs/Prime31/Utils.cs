// Stand-in for Prime31's Utils and the P31RestKit namespace (src imports it and uses none of its types): logObject prints the object to standard output, without Prime31's JSON formatting.
using System;

namespace Prime31
{
	public static class Utils
	{
		public static void logObject(object obj) { Console.WriteLine(obj == null ? "null" : obj.ToString()); }
	}
}

namespace P31RestKit
{
	internal static class Placeholder
	{
	}
}
