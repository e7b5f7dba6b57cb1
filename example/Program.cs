using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The start: builds the scenes, loads the splash and runs the frames that the commands on standard
/// input ask for: wait S, tap NAME, tap X Y, drag X1 Y1 X2 Y2, show. # starts a comment.
/// </summary>
public static class Program
{
	public static void Main()
	{
		Engine.SceneLoaded += name => Console.WriteLine("scene: " + name);
		Scenes.Register();
		SceneManager.LoadScene("splash");
		Engine.Step();
		string line;
		while ((line = Console.ReadLine()) != null) {
			int hash = line.IndexOf('#');
			string[] words = (hash >= 0 ? line.Substring(0, hash) : line).Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length > 0)
				Run(words);
		}
	}

	public static void Run(string[] words)
	{
		float[] n = words.Skip(1).Select(w => float.TryParse(w, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : float.NaN).ToArray();
		switch (words[0]) {
		case "wait":
			Engine.Run(n[0]);
			break;
		case "tap":
			if (n.Length == 2 && !float.IsNaN(n[0]) && !float.IsNaN(n[1])) {
				Tap(new Vector3(n[0], n[1], 0));
			} else {
				string name = string.Join(" ", words.Skip(1));
				GameObject go = Engine.Objects().FirstOrDefault(o => o.name == name);
				if (go == null)
					Console.WriteLine("no active object " + name);
				else
					Tap(go.transform.position);
			}
			break;
		case "drag":
			Drag(new Vector3(n[0], n[1], 0), new Vector3(n[2], n[3], 0));
			break;
		case "show":
			Show();
			break;
		default:
			Console.WriteLine("unknown command " + words[0]);
			break;
		}
	}

	private static Touch TouchAt(Vector3 world, TouchPhase phase)
	{
		return new Touch { fingerId = 0, phase = phase, position = Camera.main.WorldToScreenPoint(world) };
	}

	/// <summary>A finger down on one frame and lifted on the next.</summary>
	public static void Tap(Vector3 world)
	{
		Engine.QueueTouches(TouchAt(world, TouchPhase.Began));
		Engine.QueueTouches(TouchAt(world, TouchPhase.Ended));
		Engine.RunInput();
	}

	/// <summary>One finger down at the first point, moved over five frames, lifted a step on at the second.</summary>
	public static void Drag(Vector3 from, Vector3 to)
	{
		Engine.QueueTouches(TouchAt(from, TouchPhase.Began));
		for (int i = 1; i < 6; i++)
			Engine.QueueTouches(TouchAt(from + (to - from) * (i / 6f), TouchPhase.Moved));
		Engine.QueueTouches(TouchAt(to, TouchPhase.Ended));
		Engine.RunInput();
	}

	public static void Show()
	{
		Console.WriteLine(Engine.CurrentScene);
		foreach (GameObject go in Engine.Objects()) {
			StringBuilder sb = new StringBuilder("  " + go.name + " " + F(go.transform.position.x) + " " + F(go.transform.position.y));
			Vector3 s = go.transform.localScale;
			if (s.x != 1 || s.y != 1)
				sb.Append(" scale " + F(s.x) + " " + F(s.y));
			TextMesh text = go.GetComponent<TextMesh>();
			if (text != null && text.text != "")
				sb.Append(" text \"" + text.text.Replace("\n", "\\n") + "\"");
			SpriteRenderer sprite = go.GetComponent<SpriteRenderer>();
			Renderer renderer = go.GetComponent<Renderer>();
			float alpha = sprite != null ? sprite.color.a : renderer != null ? renderer.material.color.a : 1;
			if (sprite != null && sprite.sprite != null && sprite.sprite.name != go.name.Replace("(Clone)", ""))
				sb.Append(" sprite " + sprite.sprite.name);
			if (alpha < 1)
				sb.Append(" alpha " + F(alpha));
			if (renderer != null && !renderer.enabled)
				sb.Append(" hidden");
			Console.WriteLine(sb.ToString());
		}
	}

	private static string F(float f)
	{
		return f.ToString("0.00", CultureInfo.InvariantCulture);
	}
}
