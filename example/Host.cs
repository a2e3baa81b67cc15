// The start: a console host that plays the engine's part. It builds the game's scenes in code (Scenes.cs),
// runs the frames, and passes on the player's commands, read from standard input one a line.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static partial class Host
{
	static Host() { Engine.loadLevel = Load; }

	public static void Main()
	{
		Load("LevelSelection");
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			try { Run(line); }
			catch (Exception e) { Console.WriteLine("host: " + (e.InnerException ?? e).Message); }
		}
	}

	// Builds the scene, sets its fields, wakes it and runs one frame, so that every Start has run.
	public static void Load(object scene)
	{
		Action build = scenes.ContainsKey(scene) ? scenes[scene] : null;
		if (build == null)
		{
			Console.WriteLine("host: scene " + scene + " is not part of this project");
			return;
		}
		Console.WriteLine("host: loading " + scene);
		Engine.Clear();
		build();
		Engine.Awaken();
		Engine.Step();
	}

	// NAME#2 is the second object of that name, the active ones first.
	public static GameObject Find(string name)
	{
		string[] parts = name.Split('#');
		int n = parts.Length > 1 ? int.Parse(parts[1]) : 1;
		return Engine.objects.Where(o => o.name == parts[0]).OrderBy(o => !o.activeInHierarchy).ElementAtOrDefault(n - 1);
	}

	static void Frames(double seconds, Action eachFrame = null)
	{
		for (int i = 0; i < Math.Round(seconds / Time.deltaTime); i++)
		{
			if (eachFrame != null) eachFrame();
			Engine.Step();
		}
	}

	public static void Run(string line)
	{
		string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return;
		if (!"load wait key show click touch enter exit stay".Split(' ').Contains(w[0]))
		{
			Console.WriteLine("host: unknown command " + w[0]);
			return;
		}
		GameObject target = w.Length > 1 ? Find(w[1]) : null;
		GameObject other = w.Length > 2 ? Find(w[2]) : null;
		if (w[0] == "load") Load(string.Join(" ", w.Skip(1)));
		else if (w[0] == "wait") Frames(double.Parse(w[1]));
		else if (w[0] == "key")
		{
			KeyCode key = Enum.Parse<KeyCode>(w[1]);
			Input.held.Add(key);
			Frames(int.Parse(w[2]) * Time.deltaTime);
			Input.held.Remove(key);
		}
		else if (target == null) Console.WriteLine("host: no object " + (w.Length > 1 ? w[1] : "named") + " for " + w[0]);
		else if (w[0] == "show") Show(target.transform, "");
		else if (w[0] == "click")
		{
			if (w.Length < 3 || !target.SendMessage(w[2], w.Length > 3 ? w[3] : null)) Console.WriteLine("host: no method " + (w.Length > 2 ? w[2] : "named") + " on " + w[1]);
		}
		else if (other == null) Console.WriteLine("host: no object " + (w.Length > 2 ? w[2] : "named") + " for " + w[0]);
		else if (w[0] == "touch") target.SendMessage("OnCollisionEnter", new Collision(other));
		else if (w[0] == "enter") target.SendMessage("OnTriggerEnter", other.GetComponent<Collider>());
		else if (w[0] == "exit") target.SendMessage("OnTriggerExit", other.GetComponent<Collider>());
		else Frames(double.Parse(w[3]), () => target.SendMessage("OnTriggerStay", other.GetComponent<Collider>()));
		Engine.LoadPending();
	}

	static void Show(Transform t, string indent)
	{
		Console.WriteLine(indent + t.name + (t.gameObject.activeInHierarchy ? " on " : " off ") + t.position);
		foreach (Component c in t.gameObject.GetComponents<Component>())
		{
			if (c is Transform) continue;
			var fields = c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance).Where(f => f.DeclaringType != typeof(Component));
			Console.WriteLine(indent + "  " + c.GetType().Name + " " + string.Join(" ", fields.Select(f => f.Name + "=" + Describe(f.GetValue(c)))));
		}
		foreach (Transform child in t) Show(child, indent + "  ");
	}

	static string Describe(object value)
	{
		UnityEngine.Object o = value as UnityEngine.Object;
		Array a = value as Array;
		return o != null ? o.name : a != null ? "[" + a.Length + "]" : value == null ? "-" : value.ToString();
	}
}
