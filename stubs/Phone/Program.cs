// Stands in for the Android phone, used from a terminal: starts the app (see Phone) and reads one
// command a line on standard input, printing the screen after each.
using System;

namespace PhoneStandIn
{
	static class Program
	{
		static int Main(string[] args)
		{
			string api = Phone.DefaultApi, data = null;
			for (int i = 0; i + 1 < args.Length; i++)
			{
				if (args[i] == "--api") api = args[++i];
				else if (args[i] == "--data") data = args[++i];
			}
			using (var phone = new Phone())
			{
				Console.WriteLine(phone.Start(api, data));
				Console.WriteLine(Phone.Help);
				while (true)
				{
					Console.Write("phone> ");
					var line = Console.ReadLine();
					if (line == null || line.Trim() == "quit") break;
					if (Console.IsInputRedirected) Console.WriteLine(line);
					Console.WriteLine(phone.Do(line));
				}
			}
			return 0;
		}
	}
}
