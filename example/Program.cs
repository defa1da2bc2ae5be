using System.Globalization;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Does the engine's part for the game's scripts: it loads the scenes, feeds the input, runs the
/// frames and prints what the game did. It reads one command a line on standard input.
/// </summary>
public static class Program {
	public static void Main() {
		Scenes.Register();
		Print(Run("level 0"));
		for (string line; (line = Console.ReadLine()) != null;)
			Print(Run(line));
	}

	/// <summary>Runs the commands and returns the lines that the game printed meanwhile.</summary>
	public static List<string> Run(params string[] commands) {
		foreach (var command in commands) {
			try {
				Do(command);
			} catch (Exception e) {
				Engine.Print("error: " + command + ": " + e.Message);
			}
		}
		var lines = Engine.output.ToList();
		Engine.output.Clear();
		return lines;
	}

	static void Do(string command) {
		var words = command.Trim().Split(' ', 2);
		string arg = words.Length > 1 ? words[1].Trim() : "";
		switch (words[0]) {
		case "level":
			Engine.Load(int.Parse(arg));
			break;
		case "platform":
			Application.platform = Enum.Parse<RuntimePlatform>(arg);
			break;
		case "pref":
			string key = arg[..arg.IndexOf('=')], value = arg[(arg.IndexOf('=') + 1)..];
			if (int.TryParse(value, out int number))
				PlayerPrefs.SetInt(key, number);
			else
				PlayerPrefs.SetString(key, value);
			break;
		case "hold":
			Engine.held.Add(Enum.Parse<KeyCode>(arg));
			break;
		case "release":
			Engine.held.Remove(Enum.Parse<KeyCode>(arg));
			break;
		case "touch":
			Engine.touches.Add(Point(arg));
			break;
		case "click":
			Engine.click = Point(arg);
			break;
		case "aim":
			var camera = Camera.main.transform;
			camera.rotation = Quaternion.LookRotation(GameObject.Find(arg).transform.position - camera.position);
			break;
		case "enter":
			GameObject player = GameObject.Find("Player"), trigger = GameObject.Find(arg);
			player.SendMessage("OnTriggerEnter", trigger.collider);
			trigger.SendMessage("OnTriggerEnter", player.collider);
			break;
		case "frames":
			Frames(int.Parse(arg));
			break;
		case "wait":
			Frames((int)Math.Round(float.Parse(arg, CultureInfo.InvariantCulture) / Engine.frameTime));
			break;
		case "screen":
			foreach (var call in Engine.screen)
				Engine.Print($"{call.kind} {call.rect} '{call.text}'" + (call.style == null ? "" : " style " + call.style));
			break;
		case "objects":
			foreach (var obj in Engine.scene.Where(o => o.activeInHierarchy))
				Engine.Print($"{obj.name} [{obj.tag}] {obj.transform.position}");
			break;
		case "get":
			Engine.Print(arg + " = " + Field(arg).GetValue(null));
			break;
		case "set":
			var nameAndValue = arg.Split(' ');
			var field = Field(nameAndValue[0]);
			field.SetValue(null, Convert.ChangeType(nameAndValue[1], field.FieldType, CultureInfo.InvariantCulture));
			break;
		case "":
			break;
		default:
			Engine.Print("unknown command: " + command);
			break;
		}
	}

	// Touches stay down for the frames of the next frames or wait command; a click lasts one frame.
	static void Frames(int count) {
		for (int i = 0; i < count; i++)
			Engine.Frame();
		Engine.touches.Clear();
	}

	static Vector2 Point(string arg) {
		var xy = arg.Split(' ').Select(n => float.Parse(n, CultureInfo.InvariantCulture)).ToArray();
		return new Vector2(xy[0], xy[1]);
	}

	// A static field, such as GameController.playerHealth or Time.timeScale.
	static FieldInfo Field(string name) {
		string type = name[..name.LastIndexOf('.')];
		return (typeof(FireButton).Assembly.GetType(type) ?? typeof(Engine).Assembly.GetType("UnityEngine." + type)).GetField(name[(type.Length + 1)..]);
	}

	// Lines that came more than once print once, with their count.
	static void Print(List<string> lines) {
		foreach (var group in lines.GroupBy(line => line))
			Console.WriteLine(group.Count() > 1 ? $"{group.Key} (x{group.Count()})" : group.Key);
	}
}
