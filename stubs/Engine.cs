// Stand-in for the Unity engine's scene objects: Object, GameObject, Component, Transform, MonoBehaviour.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }

		// Immediate rather than at the end of the frame.
		public static void Destroy(Object obj)
		{
			if (obj is Component c)
			{
				c.destroyed = true;
				c.gameObject.components.Remove(c);
			}
			else if (obj is GameObject g)
			{
				// Children stay in the scene here, unlike Unity, which destroys a GameObject's
				// children with it.
				Host.objects.Remove(g);
				foreach (Component gc in g.components)
					gc.destroyed = true;
			}
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		internal List<Component> components = new List<Component>();
		public Transform transform;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Host.objects.Add(this);
		}

		public void SetActive(bool value) { activeSelf = value; }

		/// <summary>
		/// Awake waits for the next Host.Step here, unlike Unity, which runs a MonoBehaviour's
		/// Awake inside AddComponent on an active object.
		/// </summary>
		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() where T : class { return components.OfType<T>().FirstOrDefault(); }

		public Animation animation { get { return GetComponent<Animation>(); } }

		/// <summary>
		/// Only the object's own flag counts here; Unity also skips objects under an inactive
		/// parent.
		/// </summary>
		public static GameObject Find(string name) { return Host.objects.FirstOrDefault(o => o.activeSelf && o.name == name); }

		public static GameObject[] FindGameObjectsWithTag(string tag) { return Host.objects.Where(o => o.activeSelf && o.tag == tag).ToArray(); }

		public void SendMessage(string methodName, object value)
		{
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList())
				Host.Call(b, methodName, value);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		internal bool destroyed;
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } }
		public Transform transform { get { return gameObject.transform; } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
	}

	public class Transform : Component
	{
		public Transform parent;
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;

		public Vector3 position
		{
			get { return parent == null ? localPosition : parent.position + parent.rotation * localPosition; }
			set { localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position); }
		}

		public Quaternion rotation
		{
			get { return parent == null ? localRotation : parent.rotation * localRotation; }
			set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
		}

		public Vector3 eulerAngles { set { rotation = Quaternion.Euler(value.x, value.y, value.z); } }
	}

	public class MonoBehaviour : Component
	{
		internal bool awoken, started;

		public void StartCoroutine(IEnumerator routine) { Host.Run(this, routine); }

		public void StopAllCoroutines() { Host.routines.RemoveAll(r => r.owner == this); }

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			Host.invokes.Add(new Host.Invoke { owner = this, method = methodName, due = Time.time + time, rate = repeatRate });
		}
	}
}
