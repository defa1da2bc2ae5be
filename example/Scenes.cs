using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// The game's scenes, built in code, one for each build index that the scripts load. Textures,
/// sounds, clips, prefabs and the skin are blank placeholders.
/// </summary>
public static class Scenes {
	public static void Register() {
		Engine.levels[0] = () => new GameObject("Main menu (level 0): none of the game's scripts");
		Engine.levels[1] = () => Level<GameController, Level_Clear_Script>();
		Engine.levels[2] = () => Level<GameManager1, Level_Clear_Script1>();
		Engine.levels[3] = () => Level<GamePlayControl, Level_Clear_Script>();
		Engine.levels[4] = () => Level<GameController, Level_Clear_Script3>().AddComponent<GameController1>();
		Engine.levels[5] = () => Level<GameManager1, Level_Clear_Script4>();
		Engine.levels[6] = () => Level<GameController, Level_Clear_Script2>().AddComponent<GameController2>();
	}

	/// <summary>
	/// A level ruled by TManager and ended by the TLevelEnd trigger. The player looks along +z from
	/// the camera; the surfaces and the enemies stand in front of it, the pickups behind it.
	/// </summary>
	static GameObject Level<TManager, TLevelEnd>() where TManager : MonoBehaviour, new() where TLevelEnd : MonoBehaviour, new() {
		// The level-end trigger comes first, so that its buttons take a click before the manager's.
		var levelEnd = Make("Level_End", z: -40);
		levelEnd.AddComponent<Collider>();
		levelEnd.AddComponent<AudioSource>();
		levelEnd.AddComponent<TLevelEnd>();
		var manager = Make(typeof(TManager).Name);
		manager.AddComponent<AudioSource>();
		manager.AddComponent<TManager>();

		var player = Make("Player", tag: "Player");
		player.AddComponent<Collider>();
		player.AddComponent<PlayerPickUp>();
		player.AddComponent<PlayerJS>();
		player.AddComponent<PlayerJS2>().enabled = false;
		var fireButton = Make("FireButton", player);
		fireButton.AddComponent<GUITexture>();
		fireButton.AddComponent<AudioSource>();
		fireButton.AddComponent<FireButton>().ReloadPlayerAnim = new AnimationClip { name = "StandingReloadM4" };
		Clips(Make("PlayerSolider", player), "StandingReloadM4", "shootFrontPlayerAnim", "shootCrouchPlayerAnim", "StandingAim", "CrouchAim");
		Make("JordanBlake", player);
		Make("Main Camera", player, "MainCamera", y: 1.5f, z: -2).AddComponent<Camera>();
		var weapons = Make("GunManager", player).AddComponent<GunManager>();
		weapons.currentGun = Make("M4", weapons.gameObject).AddComponent<Gun>();
		weapons.currentGun.gunName = "M4";
		Make("GunFire", player, active: false);
		Make("Stand_Collider", player).AddComponent<Collider>();
		Make("Crouch_Collider", player, active: false).AddComponent<Collider>();
		var controls = Make("Disable_Control");
		controls.AddComponent<PlayerRelativeControl01>();
		controls.AddComponent<PlayerRelativeControl02>().enabled = false;
		var touchControls = Make("Touch_Control");
		touchControls.AddComponent<JoystickTouchJS>();
		touchControls.AddComponent<JoystickTouchJS2>().enabled = false;
		Make("Death_cam", y: 5, z: -8, active: false).AddComponent<Camera>();
		Make("RAGDOLL", active: false);

		var surfaces = new[] { "Dirt", "Metal", "Wood", "Concrete", "Wall", "Water" };
		for (int i = 0; i < surfaces.Length; i++)
			Make(surfaces[i], tag: surfaces[i], x: 3 * (i + 1), y: 1.5f, z: 10).AddComponent<Collider>();
		var enemies = Make("Enemies");
		for (int i = 1; i <= 2; i++) {
			var enemy = Make("Enemy" + i, enemies, "Enemy", -3 * i, 1.5f, 10);
			enemy.AddComponent<CapsuleCollider>();
			if (i == 1)
				enemy.AddComponent<StaticEnemyAI>();
			else
				enemy.AddComponent<SniperEnemy2>();
			Clips(enemy, "Knocked_backward", "Daying_on_back");
		}
		Make("Enemies_Ins", active: false).AddComponent<StaticEnemyAI_Ins>();
		Make("Sniper", y: 8, z: 60).AddComponent<SniperEnemyAI>();
		Make("SentryGun", x: -20, z: 30).AddComponent<sentryGun>();
		for (int i = 1; i <= 2; i++) {
			Make("Bomb" + i, x: 10 * i, z: 30, active: false);
			Make("Bomb" + i + "_Pickup", tag: "Bomb" + i, x: 10 * i, z: -20).AddComponent<Collider>();
		}
		foreach (var prefab in new[] { "prefebDirt", "prefabmetal", "prefabwood", "prefabconcrete", "prefabwater", "enemyRegdollPrefab", "Explosion_Prefab" })
			Make(prefab, active: false);

		var skin = new GUISkin { name = "guiSkin", customStyles = Enumerable.Range(0, 32).Select(i => new GUIStyle { name = i.ToString() }).ToArray() };
		foreach (var script in Engine.scene.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList())
			Wire(script, skin);
		return manager;
	}

	static GameObject Make(string name, GameObject parent = null, string tag = "Untagged", float x = 0, float y = 0, float z = 0, bool active = true) {
		var obj = new GameObject(name) { tag = tag, activeSelf = active };
		obj.transform.position = new Vector3(x, y, z);
		obj.transform.parent = parent?.transform;
		return obj;
	}

	static void Clips(GameObject obj, params string[] names) {
		var animation = obj.AddComponent<Animation>();
		foreach (var name in names)
			animation.AddClip(new AnimationClip { name = name }, name);
	}

	// The object that a script's GameObject field holds, where its name is not the field's.
	static Dictionary<string, string> objectOf = new() { ["fireButton"] = "FireButton", ["Player_Object"] = "Player", ["player"] = "Player" };

	/// <summary>
	/// Fills each public field that the scene leaves empty, as the editor's inspector would: the scene
	/// object of that name, the component of that type, or a blank texture, sound or clip.
	/// </summary>
	static void Wire(MonoBehaviour script, GUISkin skin) {
		foreach (var field in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)) {
			var type = field.FieldType;
			if (field.GetValue(script) != null || !type.IsSubclassOf(typeof(Object)))
				continue;
			if (type == typeof(GameObject))
				field.SetValue(script, Engine.scene.Find(o => o.name == objectOf.GetValueOrDefault(field.Name, field.Name)));
			else if (type.IsSubclassOf(typeof(Component)))
				field.SetValue(script, Engine.scene.SelectMany(o => o.components).FirstOrDefault(type.IsInstanceOfType));
			else if (type == typeof(GUISkin))
				field.SetValue(script, skin);
			else {
				var blank = (Object)Activator.CreateInstance(type == typeof(Texture) ? typeof(Texture2D) : type);
				blank.name = field.Name;
				if (blank is Texture texture)
					texture.width = texture.height = 128;
				field.SetValue(script, blank);
			}
		}
	}
}
