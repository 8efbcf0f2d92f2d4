// Stand-in for the engine: objects, components and behaviours of the open scene.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }
		internal virtual bool destroyed { get; set; }

		public static implicit operator bool(Object o) => o is not null && !o.destroyed;

		// Copies the component's object with all its components, at that place.
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Component
		{
			var source = original.gameObject;
			var copy = new GameObject(source.name + "(Clone)") { tag = source.tag };
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			// Only this object's components are copied, shallowly: children are not copied and
			// references to the original's objects are kept, whereas Unity clones the whole
			// hierarchy and remaps them.
			foreach (var component in source.components)
				if (component is not Transform)
					copy.Attach((Component)component.MemberwiseClone());
			return copy.GetComponent<T>();
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		bool active = true;
		public string tag;
		public Transform transform { get; }

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			Attach(transform);
			Engine.objects.Add(this);
		}

		public bool activeSelf => active;
		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value) => active = value;

		public T AddComponent<T>() where T : Component, new()
		{
			var component = new T();
			Attach(component);
			return component;
		}

		internal void Attach(Component component)
		{
			component.gameObject = this;
			components.Add(component);
			if (component is MonoBehaviour behaviour)
			{
				behaviour.started = false;
				Engine.behaviours.Add(behaviour);
				// Awake is sent at once even on an inactive object, where Unity waits until the
				// object is first activated.
				Engine.Send(behaviour, "Awake");
			}
		}

		public T GetComponent<T>() where T : class
		{
			foreach (var component in components)
				if (component is T found)
					return found;
			return null;
		}

		public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.Find(o => o.tag == tag && o.activeInHierarchy);

		public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.objects.FindAll(o => o.tag == tag && o.activeInHierarchy).ToArray();
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		internal override bool destroyed => gameObject.destroyed;

		public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			var coroutine = new Coroutine { owner = this, routine = routine };
			if (coroutine.Advance())
				Engine.coroutines.Add(coroutine);
			return coroutine;
		}

		public void Invoke(string method, float delay) => InvokeRepeating(method, delay, 0);

		public void InvokeRepeating(string method, float delay, float rate) =>
			Engine.invokes.Add(new Engine.Invocation { owner = this, method = method, at = Time.time + delay, rate = rate });

		public void CancelInvoke(string method) => Engine.invokes.RemoveAll(i => i.owner == this && i.method == method);
	}

	public class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal float resumeAt;
		internal int resumeFrame;

		// Runs the routine up to its next yield; false when it has ended or failed.
		internal bool Advance()
		{
			try
			{
				if (!routine.MoveNext())
					return false;
			}
			catch (Exception e)
			{
				Engine.Report(e);
				return false;
			}
			// Any yield but WaitForSeconds waits one frame, even a yielded Coroutine, which Unity
			// would wait out to its end.
			var wait = routine.Current as WaitForSeconds;
			resumeAt = Time.time + (wait?.seconds ?? 0);
			resumeFrame = wait == null ? Engine.frame + 1 : 0;
			return true;
		}
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}
}
