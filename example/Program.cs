// The start: does Unity's part and no more. It registers the two scenes, loads the menu, runs
// frames, and turns each typed line into one host event (see README.md).
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

public static class Host
{
	public static TextWriter Output = Console.Out;

	public static void Boot()
	{
		EngineLoop.Scenes[Constants.MainMenu] = Scenes.MainMenu;
		EngineLoop.Scenes[Constants.GamePlay] = Scenes.GamePlay;
		Application.LoadLevel(Constants.MainMenu);
		EngineLoop.Step();
	}

	public static void Main()
	{
		Boot();
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			if (line.Trim().Length == 0 || line.StartsWith("#")) continue;
			try { Execute(line.Trim()); }
			catch (Exception e) { Output.WriteLine("! " + (e is TargetInvocationException ? e.InnerException : e).Message); }
		}
	}

	/// <summary>One host event; every event but wait and screen is followed by one frame.</summary>
	public static void Execute(string line)
	{
		string[] words = line.Split(new[] { ' ' }, 2);
		string rest = words.Length > 1 ? words[1].Trim() : string.Empty;
		switch (words[0])
		{
			case "press": Press(rest); break;
			case "axis":
				string[] a = rest.Split(' ');
				CrossPlatformInputManager.SetAxis(a[0], float.Parse(a[1], CultureInfo.InvariantCulture));
				break;
			case "button":
				string[] b = rest.Split(' ');
				if (b[1] == "down") CrossPlatformInputManager.SetButtonDown(b[0]); else CrossPlatformInputManager.SetButtonUp(b[0]);
				break;
			case "key": Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), rest, true)); break;
			case "touch":
				Input.SetTouches(rest.Split(' ').Select(p => p.Split(',')).Select(p => new Vector2(float.Parse(p[0], CultureInfo.InvariantCulture), float.Parse(p[1], CultureInfo.InvariantCulture))).ToArray());
				break;
			case "release": Input.SetTouches(); break;
			case "goto": GameObject.FindWithTag("Player").transform.position = Find(rest).transform.position; break;
			case "wait": EngineLoop.Run(float.Parse(rest, CultureInfo.InvariantCulture)); return;
			case "screen": Screen(); return;
			default: throw new ArgumentException("unknown event: " + words[0]);
		}
		EngineLoop.Step();
	}

	// The objects of a name, "Name#n" only the n-th of that name from 0: active ones first, as a click can only reach what is shown.
	static GameObject[] Named(string name)
	{
		Match m = Regex.Match(name, @"^(.*)#(\d+)$");
		if (m.Success) name = m.Groups[1].Value;
		var all = EngineLoop.AllObjects.OrderBy(g => g.activeInHierarchy ? 0 : 1).Where(g => g.name == name);
		return (m.Success ? all.Skip(int.Parse(m.Groups[2].Value)).Take(1) : all).ToArray();
	}

	static GameObject Find(string name)
	{
		GameObject go = Named(name).FirstOrDefault();
		if (go == null) throw new ArgumentException("no object " + name);
		return go;
	}

	// What a UI button's onClick does: [Object/]Component.Method [arg]; "GameObject" as the component
	// means the object itself (SetActive).
	static void Press(string rest)
	{
		Match m = Regex.Match(rest, @"^(?:(.+)/)?(\w+)\.(\w+)(?:\s+(.*))?$");
		if (!m.Success) throw new ArgumentException("press [Object/]Component.Method [arg]");
		string objectName = m.Groups[1].Success ? m.Groups[1].Value : null, typeName = m.Groups[2].Value, arg = m.Groups[4].Value;
		object target;
		if (typeName == "GameObject") target = Find(objectName);
		else
		{
			// The first object of that name that has the component, as two things may share a name (the fruit and its storage slot).
			var candidates = (objectName == null ? EngineLoop.AllObjects : Named(objectName))
				.OrderBy(g => g.activeInHierarchy ? 0 : 1).SelectMany(g => g.GetComponents<Component>());
			target = candidates.FirstOrDefault(c => c.GetType().Name == typeName);
			if (target == null) throw new ArgumentException("no " + typeName + (objectName != null ? " on " + objectName : string.Empty));
		}
		int count = arg.Length > 0 ? 1 : 0;
		MethodInfo method = target.GetType().GetMethods().FirstOrDefault(x => x.Name == m.Groups[3].Value && x.GetParameters().Length == count);
		if (method == null) throw new ArgumentException("no method " + typeName + "." + m.Groups[3].Value + " with " + count + " argument(s)");
		object[] args = new object[count];
		if (count == 1)
		{
			Type p = method.GetParameters()[0].ParameterType;
			if (p == typeof(InputField))
			{
				// The field the player typed into, beside the button.
				InputField field = ((Component)target).GetComponentInChildren<InputField>(true);
				field.text = arg;
				args[0] = field;
			}
			else if (p == typeof(Color))
			{
				// A colour as RRGGBB, as a colour wheel would hand it on (set_color).
				Color colour;
				Color.TryParseHexString(arg, out colour);
				args[0] = colour;
			}
			else args[0] = p.IsEnum ? Enum.Parse(p, arg) : Convert.ChangeType(arg, p, CultureInfo.InvariantCulture);
		}
		method.Invoke(target, args);
	}

	// Under a CanvasGroup faded out (the HUD while hidden).
	static bool Hidden(Transform t) { return t != null && (t.GetComponent<CanvasGroup>() != null && t.GetComponent<CanvasGroup>().alpha == 0f || Hidden(t.parent)); }

	static string Path(Transform t) { return t.parent == null ? t.name : Path(t.parent) + "/" + t.name; }

	/// <summary>What the UI shows: texts with their object paths, filled images, open popups, and where the fox is.</summary>
	static void Screen()
	{
		var shown = EngineLoop.AllObjects.Where(g => g.activeInHierarchy && !Hidden(g.transform)).ToList();
		foreach (GameObject g in shown)
		{
			foreach (Text t in g.GetComponents<Text>()) if (t.enabled && t.text.Length > 0) Output.WriteLine(Path(g.transform) + ": " + t.text.Replace("\n", " | "));
			foreach (TMPro.TextMeshProUGUI t in g.GetComponents<TMPro.TextMeshProUGUI>()) if (t.enabled && t.text.Length > 0) Output.WriteLine(Path(g.transform) + ": " + t.text.Replace("\n", " | "));
			foreach (Image i in g.GetComponents<Image>()) if (i.type == Image.Type.Filled || i.fillAmount < 1f) Output.WriteLine(Path(g.transform) + " fill " + i.fillAmount.ToString("0.00", CultureInfo.InvariantCulture));
		}
		foreach (GameObject g in shown.Where(g => g.CompareTag("PopUp"))) Output.WriteLine("popup: " + g.name);
		GameObject fox = GameObject.FindWithTag("Player");
		if (fox != null) Output.WriteLine("fox: " + fox.name + " at " + fox.transform.position + " heading " + fox.transform.eulerAngles.y.ToString("0", CultureInfo.InvariantCulture));
	}
}
