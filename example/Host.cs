// The engine's host part, for this machine: runs the scenes with input read from standard input,
// one frame of 1/30 s a line, and prints what a screen would show.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Host
{
	public static void Main(string[] args)
	{
		Scenes.Register();
		Engine.Load(args.Length > 0 ? args[0] : "menu");
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null)
		{
			string[] tokens = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			int count = tokens.Length > 0 && int.TryParse(tokens[0], out int n) ? n : 1;
			for (int i = 0; i < count && !Engine.quit; i++)
			{
				Frame(tokens);
			}
			if (tokens.Contains("show"))
			{
				Show();
			}
		}
		Show();
	}

	/// <summary>
	/// One frame: a token is an axis or button held at +1, -NAME held at -1, or click:LABEL.
	/// </summary>
	public static void Frame(params string[] tokens)
	{
		Dictionary<string, float> held = new Dictionary<string, float>();
		string clicked = null;
		foreach (string token in tokens.Where(t => t != "show" && !int.TryParse(t, out _)))
		{
			if (token.StartsWith("click:"))
			{
				clicked = token.Substring(6);
			}
			else
			{
				held[token.TrimStart('-')] = token.StartsWith("-") ? -1 : 1;
			}
		}
		Engine.Step(1 / 30f, held, clicked);
	}

	public static void Show()
	{
		foreach (GameObject root in Engine.Roots())
		{
			Show(root, "");
		}
	}

	private static void Show(GameObject g, string indent)
	{
		if (!g.activeSelf)
		{
			return;
		}
		List<string> parts = new List<string> { indent + g.name + " " + (Vector2)g.transform.position };
		Text text = g.GetComponent<Text>();
		TextMesh mesh = g.GetComponent<TextMesh>();
		SpriteRenderer sprite = g.GetComponent<SpriteRenderer>();
		Image image = g.GetComponent<Image>();
		ParticleSystem particles = g.GetComponent<ParticleSystem>();
		Animator animator = g.GetComponent<Animator>();
		AudioSource audio = g.GetComponent<AudioSource>();
		if (text)
		{
			parts.Add(text.enabled ? "\"" + text.text + "\"" : "text off");
		}
		if (mesh)
		{
			parts.Add("\"" + mesh.text + "\"");
		}
		if (sprite)
		{
			parts.Add(sprite.enabled ? "sprite alpha " + sprite.color.a.ToString("0.00") : "sprite off");
		}
		if (image)
		{
			parts.Add(image.enabled ? "image" : "image off");
		}
		if (particles && particles.isPlaying)
		{
			parts.Add("particles playing");
		}
		if (animator && animator.clip != null)
		{
			parts.Add("anim " + animator.clip);
		}
		if (audio && audio.isPlaying)
		{
			parts.Add("audio playing");
		}
		Console.WriteLine(string.Join("  ", parts));
		foreach (Transform child in g.transform)
		{
			Show(child.gameObject, indent + "  ");
		}
	}
}

/// <summary>
/// The engine's UI button, host side: in the frame the host clicks its label, it calls its action.
/// </summary>
public class UIButton : MonoBehaviour
{
	public Action onClick;

	private void Update()
	{
		if (Engine.clicked == GetComponent<Text>().text)
		{
			onClick();
		}
	}
}
