// The start: does the engine's part of loading the game's scenes (Scenes.cs) and passes a player's typed
// commands to the game, one a line, until the input ends or the game quits.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static partial class Host
{
	/// <summary>
	/// File name handed to PlayerPrefs.KeepIn in Main, before Start loads the first scene.
	/// </summary>
	public const string PrefsFile = "prefs.txt";
	const string Help = @"commands, one a line:
  Component.method [argument]   click: calls that method on the scene's first active Component, then runs a frame
  key KeyCode                   presses that key for one frame (key Escape)
  wait seconds                  runs frames for that many seconds, whatever the time scale
  set Component.field value     sets a field, as a drag on a GUI slider would
  show                          prints the scene, the saved values and what is on screen";

	public static void Main()
	{
		PlayerPrefs.KeepIn(PrefsFile);
		Console.WriteLine(Help);
		Start();
		string line;
		// Stops when a game script sets Application.hasQuit or when ReadLine returns null at the
		// end of input. The flag is checked before each read, so no line is read after a command
		// that quits.
		while (!Application.hasQuit && (line = Console.ReadLine()) != null)
			Do(line);
	}

	/// <summary>Loads the scenes' first, MainMenu, as the engine does at launch.</summary>
	public static void Start()
	{
		Application.LoadLevel("MainMenu");
		Step();
	}

	public static void Do(string line)
	{
		// Runs of spaces count as one, and a blank line gives no words and returns at once.
		// words[0] picks the command and the rest are its arguments.
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		try
		{
			if (words.Length == 0)
				return;
			// The fixed words are tested before the dotted form. wait runs MathF.Round(seconds /
			// Time.fixedDeltaTime) frames whatever the time scale: with a fixedDeltaTime of 0.02,
			// wait 0.5 runs 25 frames, and wait 0.01 rounds 0.5 to even and runs none.
			if (words[0] == "show")
				Show();
			else if (words[0] == "wait")
				for (int i = (int)MathF.Round(float.Parse(words[1], CultureInfo.InvariantCulture) / Time.fixedDeltaTime); i > 0; i--)
					Application.Frame();
			else if (words[0] == "key")
			{
				// Key names match without regard to case, so key escape works. An unknown name
				// throws ArgumentException and a missing one IndexOutOfRangeException, and both
				// are reported below.
				Input.Press(Enum.Parse<KeyCode>(words[1], true));
				// Step, not a bare frame, so a key that loads a scene also gets that scene's first
				// frame.
				Step();
			}
			else if (words[0] == "set")
			{
				Component target = Find(words[1], out string field);
				// Private fields are found too, so a value a script keeps to itself can be set.
				FieldInfo f = target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
					?? throw new ArgumentException(target.GetType().Name + " has no field " + field);
				// The text converts with the invariant culture, so "set Sliders.horSliderValue 2"
				// stores 2.0 in a float field. No frame runs here, so the change is seen from the
				// next command that runs frames.
				f.SetValue(target, Convert.ChangeType(words[2], f.FieldType, CultureInfo.InvariantCulture));
			}
			else if (words[0].Contains('.'))
			{
				Component target = Find(words[0], out string method);
				MethodInfo m = target.GetType().GetMethod(method)
					?? throw new ArgumentException(target.GetType().Name + " has no public method " + method);
				// At most one argument is passed: an integer if the word parses as one, else the
				// word itself. "StoreController.Change 4" passes 4, "Missions.LoadLevel
				// rocketsScene3" passes the string, and no word passes null; a count the method
				// doesn't take throws TargetParameterCountException.
				object[] args = words.Length > 1 ? new object[] { int.TryParse(words[1], out int n) ? n : words[1] } : null;
				// DoNotWrapExceptions lets an ArgumentException thrown inside the game's method
				// reach the catch below as itself, not wrapped in a TargetInvocationException.
				m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
				Step();
			}
			else
				Console.WriteLine(Help);
		}
		catch (Exception e) when (e is ArgumentException || e is FormatException || e is IndexOutOfRangeException || e is TargetParameterCountException)
		{
			// Only the four kinds in the filter are reported; any other exception escapes Do.
			// IndexOutOfRangeException comes from a missing word, as in wait with no number.
			Console.WriteLine("can't do \"" + line.Trim() + "\": " + (e is IndexOutOfRangeException ? "a word is missing" : e.Message));
		}
	}

	/// <summary>One frame, and where it loaded a scene, that scene's first frame too.</summary>
	static void Step()
	{
		// Lines the frame logs come after this count. One starting with "scene " marks a load, and
		// a second frame then gives the new scene its first frame.
		int logged = UnityEngine.Debug.log.Count;
		Application.Frame();
		if (UnityEngine.Debug.log.Skip(logged).Any(l => l.StartsWith("scene ")))
			Application.Frame();
	}

	/// <summary>The scene's first active component of the type named before the dot.</summary>
	static Component Find(string typeAndMember, out string member)
	{
		string[] parts = typeAndMember.Split('.');
		// A word with no dot, as in "set Sliders", leaves one part, so parts[1] throws
		// IndexOutOfRangeException and is reported as a missing word.
		member = parts[1];
		// Looked up by exact name in the assembly that holds Fire, where the game's scripts are.
		Type type = typeof(Fire).Assembly.GetType(parts[0]) ?? throw new ArgumentException("the game has no script " + parts[0]);
		// Searches in scene order, then in each object's component order. IsInstanceOfType also
		// matches subclasses of the named type.
		return Application.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<Component>()).FirstOrDefault(type.IsInstanceOfType)
			?? throw new ArgumentException("no active " + parts[0] + " in scene " + Application.loadedLevelName);
	}

	static void Show()
	{
		Console.WriteLine("scene " + Application.loadedLevelName + ", time scale " + Time.timeScale + ", volume " + AudioListener.volume
			+ (AudioListener.pause ? ", audio paused" : ""));
		Console.WriteLine("saved: " + string.Join(", ", PlayerPrefs.values.Select(p => p.Key + "=" + p.Value)));
		foreach (GameObject g in Application.objects.Where(o => o.activeInHierarchy))
		{
			string line = "  " + g.name + " " + g.transform.position;
			// Compared as printed, to one decimal, so a heading within rounding of straight ahead
			// prints nothing.
			if (g.transform.forward.ToString() != Vector3.forward.ToString())
				line += " facing " + g.transform.forward;
			// The first matching case wins for each component; a plain Transform adds nothing.
			foreach (Component c in g.GetComponents<Component>())
				line += c is Text t ? " text \"" + t.text + "\""
					: c is Image i ? " sprite " + i.sprite?.name
					: c is Slider s ? " value " + s.value.ToString("0.##", CultureInfo.InvariantCulture)
					: c is RectTransform r ? " scale " + r.localScale
					: c is MonoBehaviour b ? " " + b.GetType().Name + (b.enabled ? "" : " (off)") : "";
			Console.WriteLine(line);
		}
		foreach (var (texture, rect) in GUI.drawn)
			Console.WriteLine("  drew " + texture.name + " at " + rect);
	}
}
