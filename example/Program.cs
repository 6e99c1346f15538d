// Unity's player for the world-map scene: it builds the scene, then reads the player's taps, keys and time
// as typed commands, one a line, running frames between them, until its input ends.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using UnityEngine;

public static class Program
{
	public static void Main()
	{
		IGAWorksCoupon.Issue("WELCOME", 1);
		IGAWorksCoupon.Issue("SPRING", 2);
		IGAWorksCoupon.Issue("ALLINONE", 246);
		Start();
		string line;
		while (null != (line = Console.ReadLine())) Console.Write(Run(line));
	}

	/// <summary>Builds the scene and runs its first frames, in which the map loads.</summary>
	public static void Start()
	{
		Scene.Build();
		Frames(5);
	}

	public static void Frames(int count)
	{
		for (var i = 0; i < count; i++) Engine.Frame();
	}

	/// <summary>A path under "UI Root (2D)" or "Managers"; "name#2" is the second child of that name.</summary>
	public static GameObject Find(string path)
	{
		var parts = path.Split('/');
		var t = parts[0] == "Managers" ? Scene.managers.transform : Scene.root.transform;
		foreach (var part in parts.Skip(parts[0] == "Managers" || parts[0] == "UI Root (2D)" ? 1 : 0))
		{
			var name = part.Split('#');
			var nth = name.Length > 1 ? int.Parse(name[1]) : 1;
			t = t.Cast<Transform>().Where(c => c.name == name[0]).Skip(nth - 1).FirstOrDefault();
			if (null == t) throw new ArgumentException("no object at " + path);
		}
		return t.gameObject;
	}

	static List<string> Split(string line)
	{
		var words = new List<string>();
		var word = new StringBuilder();
		bool quoted = false, any = false;
		foreach (var c in line + " ")
		{
			if (c == '"') { quoted = !quoted; any = true; }
			else if (c == ' ' && !quoted) { if (any) words.Add(word.ToString()); word.Clear(); any = false; }
			else { word.Append(c); any = true; }
		}
		return words;
	}

	/// <summary>Runs one command and the frames after it; gives what it prints.</summary>
	public static string Run(string line)
	{
		var w = Split(line);
		if (0 == w.Count) return "";
		try
		{
			var output = "";
			switch (w[0])
			{
				case "show": Find(w[1]).SetActive(true); break;
				case "hide": Find(w[1]).SetActive(false); break;
				case "tap": Tap(Find(w[1]), w[2], w.Count > 3 ? w[3] : null); break;
				case "click":
					var go = Find(w[1]);
					if (!go.activeInHierarchy) throw new ArgumentException(w[1] + " is not active");
					go.SendMessage("OnClick");
					break;
				case "key": Input.Press((KeyCode)Enum.Parse(typeof(KeyCode), w[1])); break;
				case "type": Find(w[1]).GetComponent<UIInput>().value = w.Count > 2 ? w[2] : ""; break;
				case "wait":
					var end = Engine.time + double.Parse(w[1]);
					while (Engine.time < end) { Engine.Frame(); Thread.Sleep(20); }
					break;
				case "net":
					Application.internetReachability = w[1] == "off" ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork;
					break;
				case "print": output = Print(); break;
				default: throw new ArgumentException("unknown command " + w[0]);
			}
			Frames(3);
			return output;
		}
		catch (Exception e)
		{
			if (e is TargetInvocationException) e = e.InnerException;
			return "error: " + (e is ArgumentException ? e.Message : e.ToString()) + "\n";
		}
	}

	/// <summary>A button whose inspector binding calls method, with arg where it takes one.</summary>
	static void Tap(GameObject go, string method, string arg)
	{
		var del = go.GetComponents().Select(mb => new EventDelegate(mb, method)).FirstOrDefault(d => d.isValid);
		if (null == del) throw new ArgumentException("no " + method + " on " + go.name);
		foreach (var p in del.parameters)
		{
			p.value = p.expectedType == typeof(GameObject) ? Find(arg) : Convert.ChangeType(arg, p.expectedType);
		}
		del.Execute();
	}

	static IEnumerable<MonoBehaviour> GetComponents(this GameObject go) { return go.GetComponentsInChildren<MonoBehaviour>(true).Where(c => c.gameObject == go); }

	/// <summary>Balances, items, mails, the loaded map and each active popup with its active labels.</summary>
	public static string Print()
	{
		var user = GSingletonMono<PUserManager>.Inst;
		var items = GSingletonMono<PItemManager>.Inst.counts;
		var text = new StringBuilder();
		text.AppendFormat("Berry {0} Clover {1} Heart {2}\n", user.Berry, user.Clover, user.Heart);
		text.AppendLine("Items " + string.Join(" ", items.Select((n, i) => (PItemManager.E_TYPE)i + "=" + n)));
		text.AppendLine("Mails " + string.Join(", ", GSingletonMono<PMailBoxManager>.Inst.listMail.Select(m => m.type + " " + m.itemType + " x" + m.count)));
		foreach (Transform t in Scene.root.transform)
		{
			if (!t.gameObject.activeSelf || (null == t.GetComponent<PUIBase>() && null == t.GetComponent<PUIWorldmap>())) continue;
			var labels = t.GetComponentsInChildren<UILabel>().Where(l => l.enabled && "" != l.text);
			text.AppendLine("[" + t.name + "] " + string.Join(" | ", labels.Select(l => l.text)));
		}
		return text.ToString();
	}
}
