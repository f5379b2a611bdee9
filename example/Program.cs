using System;

// Does Unity's part: starts the program as the player does, then runs typed commands, one a line.
public static class Program
{
	public static void Main()
	{
		HostSession host = new HostSession();
		string line;
		while ((line = Console.ReadLine()) != null) {
			line = line.Trim();
			if (line.Length == 0 || line.StartsWith("#")) continue;
			Console.WriteLine("> " + line);
			if (line == "quit") break;
			Console.Write(host.Execute(line));
		}
	}
}
