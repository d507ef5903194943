// Parses --data DIR and pipes standard input, one command a line, to GameHost.Execute.
using System;
using System.IO;

static class Program
{
	static int Main(string[] args)
	{
		string data = Path.Combine(Directory.GetCurrentDirectory(), "data");
		for (int i = 0; i < args.Length; i++)
			if (args[i] == "--data" && i + 1 < args.Length) data = Path.GetFullPath(args[++i]);
			else { Console.Error.WriteLine("usage: host [--data DIR] < commands"); return 2; }
		GameHost host = GameHost.Start(data, Console.Out);
		string line;
		while ((line = Console.ReadLine()) != null)
			if (!host.Execute(line)) break;
		return 0;
	}
}
