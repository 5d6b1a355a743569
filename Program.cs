// The start program: it plays Unity's part, since the scenes are not written. It loads the scenes in build
// order, puts each scene's script on an object and fills its fields with named objects, runs the frames, and
// takes button taps from standard input: "Method [arg]" taps the button that calls that method, "wait S" runs
// S seconds of frames.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	/// <summary>
	/// Indexed by build index, in Engine.scenes order; the last three scenes all run GameManager.
	/// </summary>
	static readonly Type[] scripts = { typeof(Splash), typeof(ModeSelection), typeof(LevelSelection), typeof(RCCCarChange), typeof(GameManager), typeof(GameManager), typeof(GameManager) };
	public static MonoBehaviour script;

	public static void Main()
	{
		Start();
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			Tap(line);
		}
	}

	public static void Start()
	{
		Engine.scenes = new[] { "Splash", "MainMenu", "LevelSelection", "BikeSelection", "Guns", "GamePlay", "Track" };
		Engine.build = Build;
		// Unmarking kept objects lets this Load destroy everything a previous Start left behind.
		Engine.objects.ForEach(o => o.kept = false);
		Engine.Load(0);
	}

	static void Build(int index)
	{
		if (index == 0)
		{
			new GameObject("AdManager").AddComponent(typeof(AdManager));
		}
		script = (MonoBehaviour)new GameObject(scripts[index].Name).AddComponent(scripts[index]);
		foreach (FieldInfo field in scripts[index].GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			if (field.FieldType.IsArray)
			{
				// Array sizes: six weapons, four vehicles in the shop scene (index 3), fifteen
				// items elsewhere.
				Array items = Array.CreateInstance(field.FieldType.GetElementType(), field.Name == "weapons" ? 6 : index == 3 ? 4 : 15);
				for (int i = 0; i < items.Length; i++)
				{
					items.SetValue(Make(field.Name, i, field.FieldType.GetElementType()), i);
				}
				field.SetValue(script, items);
			}
			else if (typeof(UnityEngine.Object).IsAssignableFrom(field.FieldType))
			{
				field.SetValue(script, Make(field.Name, -1, field.FieldType));
			}
		}
	}

	// Placeholders: vehicle i costs i * 1000 cash or i * 100 coins, array item i stands at (i, 0, 0).
	static object Make(string field, int i, Type type)
	{
		if (type == typeof(int))
		{
			return (field == "TruckPrice" ? 1000 : 100) * i;
		}
		if (type == typeof(string))
		{
			return "Objective " + i;
		}
		GameObject item = new GameObject(i < 0 ? field : field + "[" + i + "]");
		item.activeSelf = false;
		item.transform.position = new Vector3(i, 0, 0);
		if (field == "LevelButtons")
		{
			item.AddComponent(typeof(Button));
		}
		return type == typeof(GameObject) ? item : (object)item.AddComponent(type);
	}

	public static void Tap(string line)
	{
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 2 && words[0] == "wait")
		{
			// Frames are S divided by the 0.02 s frame, rounded: "wait 0.1" runs 5 frames, "wait
			// 3.9" runs 195.
			for (int n = (int)Math.Round(double.Parse(words[1], CultureInfo.InvariantCulture) / Engine.frame); n > 0; n--)
			{
				Engine.Frame();
			}
			return;
		}
		MethodInfo method = words.Length == 0 ? null : script.GetType().GetMethod(words[0], BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
		// DeclaredOnly keeps inherited members such as Invoke from being tapped, and the word
		// count must match the parameter count.
		if (method == null || method.GetParameters().Length != words.Length - 1)
		{
			Console.WriteLine("No button for: " + line);
			return;
		}
		// Every parameter takes words[1]: an int is parsed, anything else is the live object of
		// that name, or null.
		object[] args = method.GetParameters().Select(p => p.ParameterType == typeof(int) ? int.Parse(words[1]) : (object)Engine.objects.Find(o => o.name == words[1])).ToArray();
		method.Invoke(script, args);
	}
}
