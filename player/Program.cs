using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The start: plays the Unity player's part. Builds SceneStartup, then reads commands from stdin
/// (click PATH, press BUTTON, wait SECONDS, quit); after each it runs one second and prints the
/// screen.
/// </summary>
public static class Program {
	public static int Main () {
		Scenes.RegisterAll();
		Host.Start("SceneStartup");
		Host.Run(1);
		Console.Write(ScreenPrinter.Print());

		string line;
		while ((line = Console.ReadLine()) != null) {
			line = line.Trim();
			int space = line.IndexOf(' ');
			string command = space < 0 ? line : line.Substring(0, space);
			string argument = space < 0 ? "" : line.Substring(space + 1).Trim();
			if (command == "quit") break;
			if (!Run(command, argument)) continue;
			Host.Run(1);
			Console.Write(ScreenPrinter.Print());
		}
		return 0;
	}

	static bool Run (string command, string argument) {
		float seconds;
		if (command == "click" && argument != "") {
			GameObject target = ScreenPrinter.Find(argument);
			if (target == null) {
				Console.WriteLine("no active object at " + argument);
				return false;
			}
			Host.Click(target);
		}
		else if (command == "press" && argument != "") {
			Host.PressButton(argument);
		}
		else if (command == "wait" && float.TryParse(argument, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds)) {
			Host.Run(seconds);
		}
		else {
			Console.WriteLine(Describe(command, argument) + ": unknown command (click PATH, press BUTTON, wait SECONDS, quit)");
			return false;
		}
		return true;
	}

	static string Describe (string command, string argument) {
		return command == "" ? "blank line" : (command + " " + argument).Trim();
	}
}
