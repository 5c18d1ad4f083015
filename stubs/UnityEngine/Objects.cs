// Stand-in for the Unity engine: objects, components and their messages, with only the members that
// src/ calls and a few for the host. No physics and no renderer: contacts come from the host.
using System;
using System.Linq;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Component
		{
			var source = original.gameObject;
			var copy = new GameObject(source.name + "(Clone)") { tag = source.tag };
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach (var c in source.components.Skip(1))
			{
				// Components are shallow copies and children are not copied, so a field that
				// pointed at another of the original's components still points there. Unity
				// instead clones the whole hierarchy and remaps such references to the copy.
				copy.Add((Component)c.MemberwiseClone());
			}
			return (T)copy.components[source.components.IndexOf(original)];
		}

		/// <summary>
		/// A component passed here reaches Engine.Destroy as null and throws, unlike Unity, which
		/// removes just that component.
		/// </summary>
		public static void Destroy(Object obj, float t = 0) => Engine.Destroy(obj as GameObject, t);
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		internal readonly List<Component> components = new();

		public GameObject(string name)
		{
			this.name = name;
			Add(new Transform());
			Engine.objects.Add(this);
		}

		public Transform transform => (Transform)components[0];
		public T AddComponent<T>() where T : Component, new() => (T)Add(new T());
		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		public bool CompareTag(string tag) => this.tag == tag;
		public void SetActive(bool value) => activeSelf = value;
		public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.FirstOrDefault(o => o.activeSelf && o.CompareTag(tag));

		public void SendMessage(string methodName, object value)
		{
			if (activeSelf)
			{
				foreach (var c in components.ToArray())
				{
					c.Send(methodName, value);
				}
			}
		}

		internal Component Add(Component c)
		{
			c.gameObject = this;
			components.Add(c);
			c.Send("Awake");
			return c;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public T GetComponent<T>() => gameObject.GetComponent<T>();

		internal void Send(string message, params object[] args)
		{
			var method = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			method?.Invoke(this, method.GetParameters().Length == 0 ? null : args);
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;
	}

	public class Transform : Component
	{
		Vector3 localPosition;
		Quaternion localRotation = Quaternion.identity;
		Transform parentTransform;

		public Vector3 position
		{
			get => parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition;
			set => localPosition = parentTransform == null ? value : parentTransform.rotation.inverse * (value - parentTransform.position);
		}

		public Quaternion rotation
		{
			get => parentTransform == null ? localRotation : parentTransform.rotation * localRotation;
			set => localRotation = parentTransform == null ? value : parentTransform.rotation.inverse * value;
		}

		// A new parent keeps the child where it is in the world.
		public Transform parent
		{
			get => parentTransform;
			set
			{
				var (p, r) = (position, rotation);
				parentTransform = value;
				(position, rotation) = (p, r);
			}
		}

		public Vector3 forward => rotation * Vector3.forward;
		public Vector3 eulerAngles { set => rotation = Quaternion.Euler(value.x, value.y, value.z); }
		public void Translate(Vector3 translation) => position += rotation * translation;
		public void Rotate(float xAngle, float yAngle, float zAngle) => Rotate(xAngle, yAngle, zAngle, Space.Self);

		public void Rotate(float xAngle, float yAngle, float zAngle, Space relativeTo)
		{
			var turn = Quaternion.Euler(xAngle, yAngle, zAngle);
			rotation = relativeTo == Space.World ? turn * rotation : rotation * turn;
		}

		public void LookAt(Transform target) => LookAt(target.position);

		// Faces the point with no roll; a point where it stands leaves it as it is.
		public void LookAt(Vector3 worldPosition)
		{
			var d = worldPosition - position;
			if (Vector3.Distance(d, Vector3.zero) == 0)
			{
				return;
			}
			d = d.normalized;
			eulerAngles = new Vector3(-MathF.Asin(d.y), MathF.Atan2(d.x, d.z), 0) * (180 / MathF.PI);
		}
	}

	public class Rigidbody : Component
	{
		/// <summary>
		/// Velocity is only stored: nothing moves the body or applies gravity, unlike Unity's
		/// physics.
		/// </summary>
		public Vector3 velocity, angularVelocity;
		public Vector3 position { get => transform.position; set => transform.position = value; }
		public Quaternion rotation => transform.rotation;
	}

	public class BoxCollider : Component { }

	public class CapsuleCollider : Component { }

	public class Material
	{
		public Color color;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material;
	}

	public class MeshRenderer : Renderer { }

	public class Camera : Behaviour
	{
		// A perspective ray through the pixel, on an 800 x 600 screen with a 60 degree field of view.
		public Ray ScreenPointToRay(Vector3 pos)
		{
			float scale = MathF.Tan(MathF.PI / 6) / 300;
			return new Ray(transform.position, transform.rotation * new Vector3((pos.x - 400) * scale, (pos.y - 300) * scale, 1));
		}
	}

	public class Collision
	{
		public GameObject gameObject { get; }
		public Transform transform => gameObject.transform;

		public Collision(GameObject other) => gameObject = other;
	}
}
