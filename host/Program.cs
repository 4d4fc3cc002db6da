// The start: plays Unity's part for the game. `Host slots|blackjack [--data folder] [--script file]` loads the
// program's first scene and runs the frame loop on the commands typed on standard input (or read from the script).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Host
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			List<string> rest = args.ToList();
			string data = Option(rest, "--data");
			string script = Option(rest, "--script");
			string program = rest.FirstOrDefault() ?? "slots";
			if (!Session.Programs.Contains(program))
			{
				Console.Error.WriteLine("usage: Host slots|blackjack [--data folder] [--script file]");
				return 2;
			}
			data = Path.GetFullPath(data ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".casino", program));
			Directory.CreateDirectory(data);
			Session session = Session.Start(program, data);
			Console.WriteLine(session.Show());
			TextReader input = script != null ? new StringReader(File.ReadAllText(script)) : Console.In;
			string line;
			while (!session.Quit && (line = input.ReadLine()) != null)
			{
				if (script != null) Console.WriteLine("> " + line);
				string answer = session.Command(line);
				if (answer.Length > 0) Console.WriteLine(answer.TrimEnd());
			}
			session.Stop();
			return 0;
		}

		static string Option(List<string> args, string name)
		{
			int i = args.IndexOf(name);
			if (i < 0 || i + 1 >= args.Count) return null;
			string value = args[i + 1];
			args.RemoveRange(i, 2);
			return value;
		}
	}
}
