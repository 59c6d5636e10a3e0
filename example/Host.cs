// The host's part of the engine: builds a scene's objects, runs the frame loop and does what a user would do.
// dotnet run --project example -- <Scene> [step ...]; the steps are described in README.md.
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Example
{
	public static class Host
	{
		/// <summary>
		/// Arguments run in order: leading pref: steps, the scene build, the pref: steps right
		/// after the scene name, RunStarts, the other steps, then PrintState. For "pref:a=1 Game
		/// pref:b=x wait:1", scene is 1 and first ends at 3, so a and b are both set before Game is
		/// built.
		/// </summary>
		public static void Main(string[] args)
		{
			IOSNative.Register(typeof(MGF).Assembly);
			// Every run starts from cleared engine, service, prefs and localization state, and the
			// builder must be set before LoadScene calls it.
			EngineHost.Reset();
			ServiceHost.Reset();
			PlayerPrefs.DeleteAll();
			I2.Loc.LocalizationManager.Reset();
			EngineHost.SceneBuilder = BuildScene;

			// the scene is the first argument that is not a pref: step; pref: steps before the first other step
			// set their values before the scene is built
			int scene = 0;
			while (scene < args.Length && args[scene].StartsWith("pref:")) Step(args[scene++]);
			// If every argument is a pref: step, scene equals args.Length and first is past the
			// end, so no scene loads and no later step runs.
			int first = scene + 1;
			while (first < args.Length && args[first].StartsWith("pref:")) Step(args[first++]);
			if (scene < args.Length) EngineHost.LoadScene(args[scene]);
			// a user acts once the scene has started (Awake, Start)
			EngineHost.RunStarts();
			for (int i = first; i < args.Length; i++) Step(args[i]);

			PrintState();
		}

		/// <summary>
		/// Matches a public static method of Scenes by exact name and calls it with no arguments;
		/// internal or private helpers such as Services or GameNode are never found.
		/// </summary>
		static void BuildScene(string name)
		{
			MethodInfo scene = typeof(Scenes).GetMethod(name, BindingFlags.Public | BindingFlags.Static);
			if (scene == null) Debug.LogError("Scene '" + name + "' is not part of this build");
			else scene.Invoke(null, null);
		}

		/// <summary>
		/// A step without a known prefix goes whole to CallMethod. Exceptions are logged, not
		/// rethrown, so the steps after a failing one still run.
		/// </summary>
		static void Step(string step)
		{
			Console.WriteLine("> " + step);
			try
			{
				string kind = new[] { "pref", "wait", "pos", "gui", "trigger", "show" }.FirstOrDefault(k => step.StartsWith(k + ":")) ?? "";
				string rest = kind.Length == 0 ? step : step.Substring(kind.Length + 1);
				switch (kind)
				{
					case "pref":
						// The key ends at the first '=', so "pref:Name=a=b" stores "a=b";
						// "pref:Coins=100" sets an int, "1.5" a string; a step with no '=' throws
						// and is only logged.
						string key = rest.Substring(0, rest.IndexOf('=')), value = rest.Substring(key.Length + 1);
						if (int.TryParse(value, out int number)) PlayerPrefs.SetInt(key, number);
						else PlayerPrefs.SetString(key, value);
						break;
					case "wait":
						EngineHost.Run(float.Parse(rest, CultureInfo.InvariantCulture));
						break;
					case "pos":
						// "pos:Player=1,2.5,0" sets Player's local position to (1, 2.5, 0), parsed
						// with the invariant culture.
						string[] xyz = rest.Substring(rest.IndexOf('=') + 1).Split(',');
						Find(rest.Substring(0, rest.IndexOf('='))).transform.localPosition = new Vector3(
							float.Parse(xyz[0], CultureInfo.InvariantCulture), float.Parse(xyz[1], CultureInfo.InvariantCulture), float.Parse(xyz[2], CultureInfo.InvariantCulture));
						break;
					case "gui":
						if (!EngineHost.PressGui(rest)) Debug.LogError("No IMGUI button '" + rest + "' was drawn");
						break;
					case "trigger":
						EngineHost.Send(Find(rest), "OnTriggerEnter");
						break;
					case "show":
						Show(Find(rest).transform);
						break;
					default:
						CallMethod(rest);
						break;
				}
			}
			catch (Exception e)
			{
				// The inner exception of a TargetInvocationException is the one the invoked method
				// itself threw.
				Debug.LogException(e is TargetInvocationException t ? t.InnerException : e);
			}
		}

		static GameObject Find(string path)
		{
			GameObject go = EngineHost.FindAny(path);
			if (go == null) throw new ArgumentException("No object '" + path + "' in the scene");
			return go;
		}

		/// <summary>Object.Method or Object.Method(a,b,...): calls that public method on a component of Object, or on Object itself.</summary>
		static void CallMethod(string call)
		{
			int open = call.IndexOf('(');
			string head = open < 0 ? call : call.Substring(0, open);
			// Arguments lie between the first '(' and the last ')', split on commas with empty
			// parts dropped: "Shop.Buy(a, 2)" gives "a" and " 2", and "X.Open()" gives none.
			string[] args = open < 0 ? new string[0] : call.Substring(open + 1, call.LastIndexOf(')') - open - 1).Split(',', StringSplitOptions.RemoveEmptyEntries);
			// The last dot splits path from name: "Canvas/Options.SetActive" is method SetActive
			// on object Canvas/Options.
			int dot = head.LastIndexOf('.');
			GameObject go = Find(head.Substring(0, dot));
			string name = head.Substring(dot + 1);
			// the object's own methods (SetActive) too, as the game's code activates a popup
			foreach (object component in go.GetComponentsInChildren<MonoBehaviour>(true).Where(c => c.gameObject == go).Append<object>(go))
			{
				// Takes the first public method of that name whose parameters fit the count: M(int
				// a, int b = 0) fits one or two arguments, b then taking its default. The
				// GameObject itself is tried last.
				MethodInfo method = component.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance).FirstOrDefault(m => m.Name == name
					&& m.GetParameters().Length >= args.Length && m.GetParameters().Count(p => !p.IsOptional) <= args.Length);
				if (method == null) continue;
				object[] values = method.GetParameters().Select((p, i) => i < args.Length ? Convert(args[i].Trim(), p.ParameterType) : p.DefaultValue).ToArray();
				// A returned IEnumerator is started as a coroutine on that same component.
				if (method.Invoke(component, values) is IEnumerator routine) ((MonoBehaviour)component).StartCoroutine(routine);
				return;
			}
			throw new ArgumentException("No public method " + name + " with " + args.Length + " arguments on '" + go.name + "'");
		}

		/// <summary>
		/// "null" gives null for any type, enums parse by member name, and everything else goes
		/// through ChangeType with the invariant culture.
		/// </summary>
		static object Convert(string value, Type type)
		{
			if (value == "null") return null;
			if (type.IsEnum) return Enum.Parse(type, value);
			return System.Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
		}

		static string PathOf(Transform t) { return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name; }

		/// <summary>
		/// Depth first, each parent before its children, inactive objects included; component
		/// details appear only where that component is present.
		/// </summary>
		static void Show(Transform t)
		{
			string line = PathOf(t) + (t.gameObject.activeInHierarchy ? " active" : " inactive") + " pos " + t.localPosition + " scale " + t.localScale;
			Text text = t.GetComponent<Text>();
			if (text != null) line += " text \"" + text.text + "\" size " + text.fontSize;
			Button button = t.GetComponent<Button>();
			if (button != null) line += button.interactable ? " button interactable" : " button not interactable";
			Image image = t.GetComponent<Image>();
			if (image != null) line += " image " + image.color;
			Animator animator = t.GetComponent<Animator>();
			if (animator != null) line += " animator \"" + animator.state + "\"";
			Console.WriteLine(line);
			foreach (Transform child in t) Show(child);
		}

		static void PrintState()
		{
			Console.WriteLine("== Scene: " + SceneManager.GetActiveScene().name);
			bool localised = EngineHost.Roots.Any(r => r.GetComponentsInChildren<MonoBehaviour>(true).Any(c => c.GetType().Namespace == "I2.Loc"));
			if (localised || I2.Loc.LocalizationManager.IsLoaded) Console.WriteLine("== Language: " + I2.Loc.LocalizationManager.CurrentLanguage);
			foreach (GameObject root in EngineHost.Roots.ToList())
			{
				// Without includeInactive these lists skip inactive objects, unlike Show.
				foreach (Text text in root.GetComponentsInChildren<Text>()) Console.WriteLine("== Text " + PathOf(text.transform) + ": " + text.text);
				foreach (Button button in root.GetComponentsInChildren<Button>())
					Console.WriteLine("== Button " + PathOf(button.transform) + ": " + (button.interactable ? "interactable" : "not interactable"));
			}
			foreach (var pref in PlayerPrefs.All) Console.WriteLine("== PlayerPrefs " + pref.Key + "=" + pref.Value);
		}
	}

	/// <summary>The scenes the host builds: one static method a scene, named as the scene, in example/Scene*.cs.</summary>
	public static partial class Scenes { }
}
