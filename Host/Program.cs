using System;
using System.IO;

// dotnet run --project Host [-- --data DIR]: starts the game and reads commands, one a line, from standard input.
public static class Program
{
	public static void Main(string[] _args)
	{
		string strData = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "MouseWheel");
		for (int i = 0; i + 1 < _args.Length; ++i)
		{
			if ("--data" == _args[i])
				strData = Path.GetFullPath(_args[i + 1]);
		}
		Directory.CreateDirectory(strData);

		Console.WriteLine(Game.Start(strData));
		string strLine;
		while (null != (strLine = Console.ReadLine()))
		{
			if ("quit" == strLine.Trim())
				break;
			string strOut = Game.Run(strLine);
			if (0 < strOut.Length)
				Console.WriteLine(strOut);
		}
		Game.Quit();
	}
}
