// Stand-in for the Unity engine: objects and components, nothing drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

	public enum SendMessageOptions { DontRequireReceiver }

	public class RequireComponent : Attribute {
		public RequireComponent (Type type) {
		}
	}

	public class Sprite {
		public string name;
	}

	public class GameObject {
		public string name;
		public string tag = "Untagged";
		public int layer;
		public Transform transform;
		internal List<Component> components = new List<Component>();
		public Rigidbody rigidbody => GetComponent<Rigidbody>();

		/// <summary>Joins the loaded level.</summary>
		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public T AddComponent<T> () where T : Component, new() {
			// Awake and OnEnable are not sent here, unlike Unity, which calls Awake as the
			// component is added; Engine.Frame sends only Start, and only on a level load.
			T component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		public T GetComponent<T> () {
			foreach (Component component in components) {
				if (component is T found) {
					return found;
				}
			}
			return default(T);
		}

		/// <summary>
		/// Calls the method on every MonoBehaviour here, public or not, with the value when it takes
		/// one parameter; a missing method is fine. The engine calls Start, Update and OnTrigger* so.
		/// </summary>
		public void SendMessage (string methodName, object value, SendMessageOptions options) {
			foreach (Component component in components.ToArray()) {
				MethodInfo method = component.GetType().GetMethod(methodName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
				if (component is MonoBehaviour && method != null) {
					method.Invoke(component, method.GetParameters().Length == 1 ? new[] { value } : null);
				}
			}
		}

		public void SendMessage (string methodName, SendMessageOptions options) {
			SendMessage(methodName, null, options);
		}
	}

	public class Component {
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public Rigidbody rigidbody => GetComponent<Rigidbody>();
		public Renderer renderer => GetComponent<Renderer>();
		public Collider collider => GetComponent<Collider>();
		public Camera camera => GetComponent<Camera>();
		public GUIText guiText => GetComponent<GUIText>();

		public T GetComponent<T> () {
			return gameObject.GetComponent<T>();
		}
	}

	public class MonoBehaviour : Component {
	}

	/// <summary>Child positions are world positions: there is no hierarchy maths.</summary>
	public class Transform : Component, IEnumerable {
		public Vector3 position;
		public Quaternion rotation = new Quaternion(0, 0, 0, 1);
		List<Transform> children = new List<Transform>();

		public Transform parent {
			// The child is added to the new parent's list without leaving a former parent's, and
			// its position is unchanged, unlike Unity, which moves the child out of its old
			// parent.
			set { value.children.Add(this); }
		}

		public Vector3 up => rotation * new Vector3(0, 1, 0);

		public void Rotate (Vector3 eulerAngles) {
			rotation = rotation * Quaternion.Euler(eulerAngles.x, eulerAngles.y, eulerAngles.z);
		}

		public IEnumerator GetEnumerator () {
			return children.GetEnumerator();
		}
	}

	public class Rigidbody : Component {
		public Vector3 velocity;
	}

	public class Renderer : Component {
		public bool enabled = true;
		public string sortingLayerName;
		/// <summary>Set by the level, as the art would give it.</summary>
		public Bounds bounds;
	}

	public class SpriteRenderer : Renderer {
		public Sprite sprite;
	}

	public class GUIText : Component {
		public bool enabled = true;
		public string text;
	}

	public class Collider : Component {
		public bool enabled = true;
		public bool isTrigger;
	}

	public class BoxCollider : Collider {
		public Vector3 center;
		public Vector3 size = new Vector3(1, 1, 1);
	}

	/// <summary>Orthographic only.</summary>
	public class Camera : Component {
		public float orthographicSize = 5;

		public static Camera main => Engine.objects.Find(o => o.tag == "MainCamera")?.GetComponent<Camera>();

		/// <summary>Maps a pixel (origin bottom left) onto the view of half-height orthographicSize.</summary>
		public Ray ScreenPointToRay (Vector3 position) {
			float unitsPerPixel = 2 * orthographicSize / Screen.height;
			Quaternion rotation = transform.rotation;
			Vector3 origin = transform.position
				+ rotation * new Vector3(1, 0, 0) * ((position.x - Screen.width / 2f) * unitsPerPixel)
				+ rotation * new Vector3(0, 1, 0) * ((position.y - Screen.height / 2f) * unitsPerPixel);
			return new Ray(origin, rotation * new Vector3(0, 0, 1));
		}
	}
}
