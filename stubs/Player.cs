// Stand-in for the Unity player: loads the splash scene, runs about 30 frames a second and reads
// the tester's commands from standard input, one a line (README.md lists them). It ends at the end
// of input or on Application.Quit.
using System;
using System.Globalization;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Player
{
	/// <summary>
	/// True when started as the program: each frame then takes its real time.
	/// </summary>
	public static bool realTime;

	static void Main()
	{
		realTime = true;
		Load("splash");
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null) Command(line);
	}

	public static void Load(string scene)
	{
		SceneManager.LoadScene(scene);
		Frame();
	}

	public static void Command(string line)
	{
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length < 2) return;
		GameObject go = Engine.Find(words[1], words[0] != "show");
		if (words[0] == "wait")
		{
			for (int frames = (int)Math.Round(float.Parse(words[1], CultureInfo.InvariantCulture) / Engine.frameTime); frames > 0 && !Engine.quit; frames--) Frame();
		}
		else if (words[0] == "key")
		{
			Input.heldKey = words[1];
			Frame();
			Input.heldKey = null;
		}
		else if (go == null)
		{
			Console.WriteLine("no " + (words[0] == "show" ? "" : "active ") + "object " + words[1]);
		}
		else if (words[0] == "tap")
		{
			go.SendMessage("OnMouseDown", null);
			Frame();
			go.SendMessage("OnMouseUp", null);
		}
		else if (words[0] == "call")
		{
			go.SendMessage(words[2], words.Length > 3 ? (object)int.Parse(words[3]) : null);
		}
		else if (words[0] == "show")
		{
			TextMesh text = go.GetComponent<TextMesh>();
			Renderer renderer = go.GetComponent<Renderer>();
			Console.WriteLine(words[1] + (go.activeInHierarchy ? " active" : " inactive") + " position " + go.transform.position + " scale " + go.transform.localScale
				+ (text == null ? "" : " text \"" + text.text.Replace("\n", "\\n") + "\"") + (renderer == null ? "" : " material " + renderer.material.name));
		}
	}

	private static void Frame()
	{
		Engine.Frame();
		if (realTime) Thread.Sleep(33);
	}
}
