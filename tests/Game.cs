using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

/// <summary>
/// The built example started as its own process on a profile folder (a fresh one unless given):
/// it types commands and reads what the game prints.
/// </summary>
sealed class Game : IDisposable
{
	public readonly string Folder;
	readonly Process process;

	public Game (string folder = null)
	{
		Folder = folder ?? Path.Combine (Path.GetTempPath (), "zombie-" + Guid.NewGuid ().ToString ("N"));
		ProcessStartInfo start = new ProcessStartInfo (Environment.GetEnvironmentVariable ("DOTNET_HOST_PATH") ?? "dotnet", Path.Combine (AppContext.BaseDirectory, "example.dll")) {
			RedirectStandardInput = true,
			RedirectStandardOutput = true,
			UseShellExecute = false,
		};
		start.Environment ["PERSISTENT_DATA_PATH"] = Folder;
		process = Process.Start (start);
	}

	/// <summary>Runs the commands and returns what they printed, without the echoed command lines.</summary>
	public string Do (params string [] commands)
	{
		foreach (string command in commands) {
			process.StandardInput.WriteLine (command);
		}
		process.StandardInput.WriteLine ("show END");
		StringBuilder output = new StringBuilder ();
		string line;
		while ((line = process.StandardOutput.ReadLine ()) != null && line != "no object at END") {
			if (!line.StartsWith ("> ")) {
				output.AppendLine (line);
			}
		}
		return output.ToString ();
	}

	/// <summary>Types the commands, closes the input and returns the rest of the output.</summary>
	public string End (params string [] commands)
	{
		foreach (string command in commands) {
			process.StandardInput.WriteLine (command);
		}
		process.StandardInput.Close ();
		string rest = process.StandardOutput.ReadToEnd ();
		process.WaitForExit ();
		return rest;
	}

	public void Play (int chapter = 1)
	{
		Do ("click Canvas/Chapters/" + chapter, "click Canvas/ChapterPanel(Clone)/Background/PlayBtn");
	}

	/// <summary>The names of the zombies under Enemies, in order.</summary>
	public string [] Zombies ()
	{
		return Regex.Matches (Do ("show Enemies"), @"^  (\S+)", RegexOptions.Multiline).Select (m => m.Groups [1].Value).ToArray ();
	}

	/// <summary>Aims at the zombie's head or body and fires bursts until the death animation that
	/// calls back (CallHeadFlinch or CallFlinch) finds it dead, then removes it.</summary>
	public void Kill (string zombie, string part = "Head")
	{
		string death = part == "Head" ? "CallHeadFlinch" : "CallFlinch";
		Do ("aim Enemies/" + zombie + "/" + part);
		for (int i = 0; i < 12; i++) {
			Do ("press Canvas/FightPanel/FireBtn", "wait 1", "release Canvas/FightPanel/FireBtn", "wait 1.6", "send Enemies/" + zombie + " " + death);
			string shown = Do ("show Enemies/" + zombie);
			if (shown.Contains ("trigger head ") || shown.Contains ("death=") || shown.StartsWith ("no object")) {
				break;
			}
		}
		Do ("send Enemies/" + zombie + " CallDestory");
	}

	public void Dispose ()
	{
		if (!process.HasExited) {
			process.Kill ();
		}
		process.Dispose ();
	}
}
