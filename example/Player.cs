// The Unity player's part: builds level 0 (the menu) and level 1 (the camera, then the car) with what
// their scenes hand in, runs the frames and takes the commands typed on standard input (see README.md).
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public class Player {
	public const float FrameTime = 0.02f;
	Transform camera;
	public GUIText HighScore;
	string printed;

	public Player() {
		Screen.width = 1920;
		Screen.height = 1080;
		PlayerLoop.Start(BuildLevel);
	}

	public static void Main() {
		var player = new Player();
		player.Run("wait 0");
		string line;
		while (!PlayerLoop.quit && (line = Console.ReadLine()) != null) player.Run(line);
	}

	// Blank placeholder art, named after the field it fills.
	static Texture Art(string name) { return new Texture { name = name }; }

	MonoBehaviour[] BuildLevel(int level) {
		camera = new Transform();
		HighScore = new GUIText();
		if (level == 0)
			return new MonoBehaviour[] { new menu { mySkin = new GUISkin { customStyles = new[] { new GUIStyle() } }, style = new GUIStyle() } };
		return new MonoBehaviour[] {
			new heightmonitorjs { camPos = camera, guiSkin = new GUISkin(), Background_Image = Art("Background_Image"), Pause = Art("Pause"),
				Resume1 = Art("Resume1"), Menu = Art("Menu"), Restart = Art("Restart"), LevelFailed = Art("LevelFailed"), style = new GUIStyle() },
			new TimeClass_Java { guiSkin = new GUISkin(), G_OverSkin = new GUISkin(), style = new GUIStyle(), Restart = Art("Restart"),
				Menu = Art("Menu"), LevelCompleted = Art("LevelCompleted"), HighScore = HighScore },
		};
	}

	static float Number(string text) { return float.Parse(text, CultureInfo.InvariantCulture); }

	// One command, then its frames; a click gets a second frame, so the screen shows what it did.
	public void Run(string command) {
		var words = command.Trim().Split(' ', 2);
		var argument = words.Length > 1 ? words[1] : "";
		var frames = 1;
		switch (words[0]) {
			case "click": var xy = argument.Split(' '); PlayerLoop.click = (Number(xy[0]), Number(xy[1])); frames = 2; break;
			case "key": PlayerLoop.keysDown.Add(Enum.Parse<KeyCode>(argument)); break;
			case "wait": frames = Math.Max(1, (int)Math.Round(Number(argument) / FrameTime)); break;
			case "camera": camera.position.y = Number(argument); break;
			case "collide": PlayerLoop.Send("OnCollisionEnter", new Collision { gameObject = new GameObject { name = argument } }); break;
			case "send": PlayerLoop.Send(argument); break;
			default: Console.WriteLine("unknown command: " + command); return;
		}
		// A loaded level gets its first frame at once, so the screen is never the old level's.
		for (var i = 0; i < frames && !PlayerLoop.quit; i++)
			while (PlayerLoop.Frame(FrameTime)) {}
		PrintScreen();
	}

	void PrintScreen() {
		var lines = PlayerLoop.screen.Select(d => FormattableString.Invariant($"{d.kind} \"{d.content}\" at {d.rect.x},{d.rect.y} size {d.rect.width}x{d.rect.height}"));
		if (!string.IsNullOrEmpty(HighScore.text)) lines = lines.Append("HighScore: " + HighScore.text);
		var screen = string.Join("\n", lines);
		if (screen == printed) return;
		printed = screen;
		Console.WriteLine("screen of level " + Application.loadedLevel + ":\n" + screen);
	}
}
