// Stand-in for the NGUI toolkit: only the widgets and members this project calls. Nothing is drawn;
// a click reaches an object as NGUI's OnClick message, which UIEventTrigger and UIButtonMessage answer.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class UIWidget : MonoBehaviour { }

public class UILabel : UIWidget
{
	public string text = "";
}

public class UISprite : UIWidget
{
	public string spriteName;
	public int height;
}

public class UIProgressBar : MonoBehaviour
{
	public float value;
}

public class UISlider : UIProgressBar { }

public class UIInput : MonoBehaviour
{
	public string value = "";
}

public class UIScrollView : MonoBehaviour { }

public class UIDragScrollView : MonoBehaviour
{
	public UIScrollView scrollView;
}

/// <summary>Lays its active children out in one column, cellHeight apart.</summary>
public class UIGrid : MonoBehaviour
{
	public float cellHeight = 100f;
	public bool repositionNow;

	/// <summary>
	/// Active children are placed in one column at x 0, each cellHeight below the one before.
	/// NGUI's grid also offers horizontal layouts, a cell width, sorting and a per-line limit; this
	/// one has none of them.
	/// </summary>
	public void Reposition()
	{
		var row = 0;
		foreach (Transform child in transform)
		{
			if (child.gameObject.activeSelf) child.localPosition = new Vector3(0f, -cellHeight * row++);
		}
	}

	void Update()
	{
		if (!repositionNow) return;
		repositionNow = false;
		Reposition();
	}
}

public class UIRoot : MonoBehaviour
{
	public static List<UIRoot> list = new List<UIRoot>();
	void OnEnable() { list.Add(this); }
	void OnDisable() { list.Remove(this); }
}

public class UICamera : MonoBehaviour
{
	public static UICamera first;
	public Camera cachedCamera { get { return GetComponent<Camera>(); } }
	void OnEnable() { if (null == first) first = this; }
	void OnDisable() { if (first == this) first = null; }
}

/// <summary>A method on a target with the values of its parameters, called by Execute.</summary>
public class EventDelegate
{
	public class Parameter
	{
		public object value;
		public Type expectedType;
	}

	public MonoBehaviour target;
	public string methodName;
	public Parameter[] parameters;
	readonly MethodInfo method;

	public EventDelegate(MonoBehaviour target, string methodName)
	{
		this.target = target;
		this.methodName = methodName;
		method = target.GetType().GetMethod(methodName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
		var infos = method == null ? new ParameterInfo[0] : method.GetParameters();
		parameters = new Parameter[infos.Length];
		for (var i = 0; i < infos.Length; i++) parameters[i] = new Parameter { expectedType = infos[i].ParameterType };
	}

	public bool isValid { get { return method != null; } }

	public bool Execute()
	{
		if (null == target || method == null) return false;
		method.Invoke(target, Array.ConvertAll(parameters, p => p.value));
		return true;
	}

	public static void Execute(List<EventDelegate> list)
	{
		foreach (var del in list.ToArray()) del.Execute();
	}
}

public class UIEventTrigger : MonoBehaviour
{
	public List<EventDelegate> onClick = new List<EventDelegate>();
	void OnClick() { EventDelegate.Execute(onClick); }
}

public class UIButtonMessage : MonoBehaviour
{
	public GameObject target;
	public string functionName;
	void OnClick() { (null == target ? gameObject : target).SendMessage(functionName, gameObject); }
}

/// <summary>Texts by key from Resources/Localization.csv (KEY, then one column a language).</summary>
public static class Localization
{
	public static string language = "English";
	static Dictionary<string, string[]> table;
	static string[] languages;

	public static string Get(string key, bool warnIfMissing) { return Get(key); }

	public static string Get(string key)
	{
		if (table == null)
		{
			table = new Dictionary<string, string[]>();
			var lines = ((TextAsset)Resources.Load("Localization")).text.Replace("\r", "").Split('\n');
			languages = lines[0].Split(',');
			for (var i = 1; i < lines.Length; i++)
			{
				// Each line is cut at every comma and quotes are not handled, so a text that
				// contains a comma is split. NGUI's CSV reading keeps quoted fields whole.
				var cells = lines[i].Split(',');
				if (cells.Length > 1) table[cells[0]] = cells;
			}
		}
		string[] row;
		var column = Array.IndexOf(languages, language);
		return table.TryGetValue(key, out row) && column > 0 && column < row.Length ? row[column] : key;
	}
}
