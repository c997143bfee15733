// The example: does the host's part for one level, then presses the dialog's next button. It prints
// the game's log with each run of a repeated line collapsed.
using System;
using System.IO;
using System.Text;
using UnityEngine;

class Program
{
	static void Main()
	{
		CollapsedLog log = new CollapsedLog();
		Console.SetOut(log);
		Level.BuildAds();
		Level level = Level.Build();
		level.Play();
		level.controller.SendMessage("NextBtn");
		GameManager manager = GameManager.Instance;
		Console.WriteLine("Health " + manager.PlayerHealth + ", kills " + manager.NumOfEnemiesHit + ", level " + manager.currentLevel + ", next scene " + Application.loadedLevel);
		log.Flush();
	}
}

class CollapsedLog : TextWriter
{
	TextWriter output = Console.Out;
	string last;
	int repeats;

	public override Encoding Encoding
	{
		get { return output.Encoding; }
	}

	public override void WriteLine(string line)
	{
		if (line == last)
		{
			repeats++;
			return;
		}
		Flush();
		output.WriteLine(line);
		last = line;
	}

	public override void Flush()
	{
		if (repeats > 0)
		{
			output.WriteLine("  (" + repeats + " more)");
		}
		repeats = 0;
	}
}
