// Parses the start options (data folder; what the phone, build and scene hold) and pipes
// standard input, one command a line, to GameHost.Execute.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine.AndroidStandIns;

static class Program
{
	const string Usage = "usage: host [--data DIR] [--sim CODE] [--wechat] [--fv] [--chinese] [--age-protection] [--connection-url URL] [--promo-url URL] < commands";

	static int Main(string[] args)
	{
		string data = Path.Combine(Directory.GetCurrentDirectory(), "data");
		List<Action> setup = new List<Action>();
		for (int i = 0; i < args.Length; i++)
		{
			// value says whether a next argument exists, so an option that needs a value but comes
			// last falls through to default, prints the usage and exits with 2.
			bool value = i + 1 < args.Length;
			string a = args[i], v = value ? args[i + 1] : null;
			switch (a)
			{
				// Options with a value break to the i++ below, which skips their argument; flags
				// use continue instead. With "--sim CODE --wechat", CODE is consumed and --wechat
				// is read next.
				case "--data" when value: data = Path.GetFullPath(v); break;
				case "--sim" when value: setup.Add(() => SOMActivity.OperatorCode = v); break;
				case "--connection-url" when value: setup.Add(() => Scene.ConnectionCheckUrl = v); break;
				case "--promo-url" when value: setup.Add(() => Scene.PromoListUrl = v); break;
				case "--wechat": setup.Add(() => WCOMActivity.WeChatInstalled = true); continue;
				case "--fv": setup.Add(() => UberManager.fv = true); continue;
				case "--chinese": setup.Add(() => UberManager.buildInfo.chineseVersion = true); continue;
				case "--age-protection": setup.Add(() => UberManager.buildInfo.ageProtection = true); continue;
				default: Console.Error.WriteLine(Usage); return 2;
			}
			i++;
		}
		// The setup actions run inside Start, after it resets statics, the operator code, WeChat
		// and the URLs, so setting them earlier would be overwritten.
		GameHost host = GameHost.Start(data, Console.Out, () => setup.ForEach(s => s()));
		string line;
		// Commands are read until input ends or quit makes Execute return false.
		while ((line = Console.ReadLine()) != null)
			if (!host.Execute(line)) break;
		return 0;
	}
}
