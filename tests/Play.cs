using System.Reflection;
using UnityEngine;
using Xunit;

// The scripts share static fields, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test plays the example's scenes through the example's commands, from a fresh start: the
/// static fields of the scripts and the engine at their first values, as in a new run.
/// The screen is 1280x800; clicks are in GUI coordinates (y down), touches in screen ones (y up).
/// </summary>
public abstract class Play {
	protected const string Ad = "log: ad: an interstitial was asked for (stand-in, none shown)";

	static readonly List<(FieldInfo field, object value)> firstValues = new[] { typeof(FireButton).Assembly, typeof(Engine).Assembly }
		.SelectMany(assembly => assembly.GetTypes()).Where(type => !type.Name.StartsWith('<'))
		.SelectMany(type => type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
		.Where(field => !field.IsLiteral && !field.IsInitOnly).Select(field => (field, field.GetValue(null))).ToList();

	protected Play() {
		foreach (var (field, value) in firstValues)
			field.SetValue(null, value is null or ValueType or string ? value : Activator.CreateInstance(value.GetType()));
		Scenes.Register();
	}

	protected static List<string> Run(params string[] commands) => Program.Run(commands);

	protected static GameObject Find(string name) => GameObject.Find(name);

	protected static int Count(string name) => Engine.scene.Count(o => o.name == name && o.activeInHierarchy);

	/// <summary>Whether the last frame drew such a GUI call.</summary>
	protected static bool Shown(string kind, string style, string text = null) =>
		Engine.screen.Any(call => call.kind == kind && (style == null || call.style == style) && (text == null || call.text == text));

	/// <summary>Picks up Bomb2 and reloads the level, then picks up both bombs and explodes them with the Bomb button.</summary>
	protected static void PlayBombs(int level) {
		Run("pref Sound Status=True", "level " + level, "frames 1", "enter Bomb2_Pickup", "level " + level, "frames 1", "enter Bomb1_Pickup", "frames 1");
		Assert.NotNull(Find("Bomb1"));
		Assert.Null(Find("Bomb2"));
		Assert.False(Shown("Button", null, "Bomb"));
		Run("enter Bomb2_Pickup", "frames 1");
		Assert.NotNull(Find("Bomb2"));
		var lines = Run("click 200 200", "frames 1");
		Assert.Equal(2, Count("Explosion_Prefab(Clone)"));
		Assert.Null(Find("Bomb1"));
		Assert.Null(Find("Bomb2"));
		Assert.Contains("sound: Bomb_Explosion", lines);
		Run("wait 2.1");
		Assert.Equal(0, Count("Explosion_Prefab(Clone)"));
		Assert.Null(Find("Bomb1"));
		Assert.False(Shown("Button", null, "Bomb"));
	}
}
