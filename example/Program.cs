// The start: plays the engine's part for the game's scripts. It loads the "Title" scene, then reads
// standard input to its end, one command a line (see Commands), and prints what they answer.
using System;

public static class Program {
	static void Main () {
		Scenes.Start ();
		string line;
		while ((line = Console.ReadLine ()) != null) {
			string answer = Commands.Run (line);
			if (answer.Length > 0) Console.WriteLine (answer);
		}
	}
}
