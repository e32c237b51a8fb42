// The start: plays the player program's part. It loads "Level 1", then reads commands from standard input, one a
// line (screen W H, axis NAME VALUE, press STYLE, frames N), and after each prints the new console lines and what
// the player sees.
using System;
using System.Linq;
using UnityEngine;

public static class Program
{
	/// <summary>
	/// How many of Host.Lines have been printed already, so each Show prints only newer ones; Start
	/// resets it because Host.Boot empties that list.
	/// </summary>
	static int linesShown;

	/// <summary>
	/// Registers the levels once per process, before Start first boots; Host.Boot clears the
	/// objects but keeps the registered levels.
	/// </summary>
	static Program()
	{
		Scenes.Register();
	}

	public static void Main()
	{
		Console.Write(Start());
		for(string line; (line = Console.ReadLine()) != null;)
		{
			Console.Write("> " + line + "\n" + Run(line));
		}
	}

	public static string Start()
	{
		linesShown = 0;
		Host.Boot("Level 1");
		Host.Frame();
		return Show();
	}

	public static string Run(string line)
	{
		string[] words = line.Split(' ');
		// rest is the line after the first word, so "press Play again" looks for the caption "Play
		// again" and names with spaces still match.
		string rest = line.Substring(words[0].Length).Trim(), said = "";
		try
		{
			switch(words[0])
			{
			case "screen": Host.SetScreen(int.Parse(words[1]), int.Parse(words[2])); break;
			case "axis": Host.SetAxis(words[1], float.Parse(words[2])); break;
			case "frames": for(int i = int.Parse(rest); i > 0; i--) Host.Frame(); break;
			case "press":
				// Drawn holds value tuples, so a miss gives a default tuple whose text is null
				// rather than a null entry.
				var control = Host.Drawn.FirstOrDefault(d => d.text == rest);
				if(control.text == null)
				{
					said = "no control \"" + rest + "\" was drawn\n";
					break;
				}
				// Clicks the middle of the recorded screen rect and runs one frame so OnGUI sees
				// the click; Frame drops the click afterwards.
				Host.Click(control.rect.x + control.rect.width / 2, control.rect.y + control.rect.height / 2);
				Host.Frame();
				break;
			default: said = "unknown command: " + line + "\n"; break;
			}
		}
		catch(Exception e) when(e is FormatException || e is IndexOutOfRangeException)
		{
			// A missing word or a number that does not parse ends here, as does "frames" with
			// nothing after it; other exceptions still propagate.
			said = "cannot read: " + line + "\n";
		}
		return said + Show();
	}

	static string Show()
	{
		string shown = string.Concat(Host.Lines.Skip(linesShown).Select(l => "  " + l + "\n")) + "level " + Host.Level + "\n";
		linesShown = Host.Lines.Count;
		foreach(Camera c in UnityEngine.Object.FindObjectsOfType(typeof(Camera)))
		{
			shown += "camera " + c.gameObject.name + " at " + c.transform.position + " angles " + c.transform.eulerAngles + " fov " + c.fieldOfView.ToString("0.0") + "\n";
		}
		foreach(AudioSource music in UnityEngine.Object.FindObjectsOfType(typeof(AudioSource)).Cast<AudioSource>().Where(a => a.isPlaying))
		{
			shown += "music from " + music.gameObject.name + "\n";
		}
		return shown + string.Concat(Host.Drawn.Select(d => "  " + d.text + " " + d.rect + (d.angle != 0 ? " turned " + d.angle.ToString("0") : "") + "\n"));
	}
}
