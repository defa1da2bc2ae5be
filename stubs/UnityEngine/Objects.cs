// Stand-in for the Unity engine (the host, not rebuilt here): objects, components and behaviours,
// with only the members that src/ and the example call.
using System.Collections;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		public string name;

		/// <summary>A new active object at the given place, named after the prefab, with its tag.</summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			var prefab = (GameObject)original;
			var copy = new GameObject(prefab.name + "(Clone)") { tag = prefab.tag };
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		public static void Destroy(Object obj, float t = 0) {
			if (obj is GameObject gameObject)
				Engine.After(t, null, gameObject.Remove);
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public GUITexture guiTexture => gameObject.GetComponent<GUITexture>();
		public Animation animation => gameObject.animation;
		public AudioSource audio => gameObject.GetComponent<AudioSource>();
		public Collider collider => gameObject.collider;
	}

	public class Behaviour : Component {
		public bool enabled = true;
		public bool isActiveAndEnabled => enabled && gameObject.activeInHierarchy;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;

		/// <summary>Runs the named method after that much scaled time.</summary>
		public void Invoke(string methodName, float time) {
			var method = Method(methodName);
			if (method != null)
				Engine.After(time, this, () => Run(method));
		}

		/// <summary>Runs the named coroutine up to its first yield now, and each later step after its wait.</summary>
		public void StartCoroutine(string methodName) {
			var method = Method(methodName);
			if (method != null)
				Step((IEnumerator)Run(method));
		}

		void Step(IEnumerator routine) {
			if (routine != null && routine.MoveNext())
				Engine.After((routine.Current as WaitForSeconds)?.seconds ?? 0, this, () => Step(routine));
		}

		MethodInfo Method(string methodName) {
			var method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
			if (method == null)
				Debug.LogError("Trying to Invoke method: " + GetType().Name + "." + methodName + " couldn't be called.");
			return method;
		}

		/// <summary>Calls a message such as Update or OnTriggerEnter if the script has it. An exception is logged, as the engine does, and the frame goes on.</summary>
		internal object Run(MethodInfo method, params object[] args) {
			try {
				return method.Invoke(this, args);
			} catch (TargetInvocationException e) {
				Debug.LogError(e.InnerException);
				return null;
			}
		}

		internal void Send(string methodName, params object[] args) {
			var method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method != null)
				Run(method, args);
		}

		public static void print(object message) => Debug.Log(message);
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public bool activeSelf = true;
		public readonly List<Component> components = new();
		public readonly Transform transform;

		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.scene.Add(this);
		}

		public bool activeInHierarchy => activeSelf && Engine.scene.Contains(this) && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public Animation animation => GetComponent<Animation>();
		public Collider collider => GetComponent<Collider>();

		public void SetActive(bool value) => activeSelf = value;

		public void SetActiveRecursively(bool state) {
			activeSelf = state;
			foreach (var child in transform.children)
				child.gameObject.SetActiveRecursively(state);
		}

		public T AddComponent<T>() where T : Component, new() {
			var component = new T { gameObject = this, name = name };
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

		/// <summary>The components of that type on this object and its children, active ones only.</summary>
		public Component[] GetComponentsInChildren(Type type) {
			if (!activeInHierarchy)
				return new Component[0];
			return components.Where(type.IsInstanceOfType)
				.Concat(transform.children.SelectMany(child => child.gameObject.GetComponentsInChildren(type))).ToArray();
		}

		public void SendMessage(string methodName, object value) {
			foreach (var behaviour in components.OfType<MonoBehaviour>().Where(b => b.isActiveAndEnabled).ToList())
				behaviour.Send(methodName, value);
		}

		/// <summary>The first active object of that name.</summary>
		public static GameObject Find(string name) => Engine.scene.Find(o => o.name == name && o.activeInHierarchy);

		internal void Remove() {
			Engine.scene.Remove(this);
			transform.parent = null;
			foreach (var child in transform.children.ToList())
				child.gameObject.Remove();
		}
	}

	public class Transform : Component {
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1, 1, 1);
		internal readonly List<Transform> children = new();
		Transform parentTransform;

		public Transform parent {
			get => parentTransform;
			set {
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
			}
		}
	}

	public class RequireComponent : Attribute {
		public RequireComponent(Type requiredComponent) { }
	}

	public class WaitForSeconds {
		public readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
}
