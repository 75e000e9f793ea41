// Does the part Unity plays for the menu: lays out the scene its fields describe, calls Start and
// Update, routes a button's click to a public method and moves the clock for what Invoke scheduled.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public class MenuHost
{
	/// <summary>
	/// Longest clock step per frame in Wait: a 0.25-second wait runs steps of 0.1, 0.1 and about
	/// 0.05, and each step is followed by Update.
	/// </summary>
	const float FrameTime = 0.1f;

	public readonly MainMenuScripting menu = new GameObject("MainMenu").AddComponent<MainMenuScripting>();

	/// <summary>Loads the menu scene: wires every field, then Start and one frame.</summary>
	public MenuHost()
	{
		// Each public GameObject, Text and Image field gets a new object named after it; the
		// fields of other types are set below.
		foreach (FieldInfo field in typeof(MainMenuScripting).GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			if (field.FieldType == typeof(GameObject))
			{
				GameObject gameObject = new GameObject(field.Name);
				// Only these three start active; the other GameObject fields stay hidden until the
				// menu shows them.
				gameObject.SetActive(field.Name is "StartB" or "ExitB" or "StartLevelB");
				field.SetValue(menu, gameObject);
			}
			else if (field.FieldType == typeof(Text))
				field.SetValue(menu, new GameObject(field.Name).AddComponent<Text>());
			else if (field.FieldType == typeof(Image))
				field.SetValue(menu, new GameObject(field.Name).AddComponent<Image>());
		}

		// Creation order sets the child indices that Show and the tests read: the models and the
		// slots are children 0 to 4, and each slot's icon is its child 0.
		for (int i = 0; i < 5; i++)
		{
			Child(menu.weaponModel, "model" + i).SetActive(false);
			GameObject slot = Child(menu.GunSelectionPanel, "slot" + i);
			slot.AddComponent<Image>();
			Child(slot, "icon").AddComponent<Image>();
		}
		// levelInfo and stageTitle are created first and take child 0, so level n and stage n sit
		// at child n.
		Child(menu.LevelSelectionPanel, "levelInfo").SetActive(false);
		for (int level = 1; level < 5; level++)
			Child(menu.LevelSelectionPanel, "level" + level).AddComponent<Button>();
		Child(menu.StageSelectionPanel, "stageTitle");
		for (int stage = 1; stage < 6; stage++)
			Child(Child(menu.StageSelectionPanel, "stage" + stage), "highlight").SetActive(false);
		menu.LvLBtn = Enumerable.Range(0, 5).Select(i => new GameObject("LvLBtn" + i)).ToArray();
		menu.StagBtn = Enumerable.Range(0, 5).Select(i => new GameObject("StagBtn" + i)).ToArray();
		// They start disabled, so an enabled one later marks the level or stage button the menu
		// animates.
		foreach (GameObject button in menu.LvLBtn.Concat(menu.StagBtn))
			button.AddComponent<Animator>().enabled = false;
		// Button.image finds the Image on the same object, and Show reads the sound sprite there.
		menu.SoundButton.AddComponent<Button>();
		menu.SoundButton.AddComponent<Image>();
		menu.selected = new Sprite { name = "selected" };
		menu.unselected = new Sprite { name = "unselected" };
		menu.soundOnOff = new[] { new Sprite { name = "soundOn" }, new Sprite { name = "soundOff" } };
		menu.rateURL = "https://example.com/rate";
		menu.PrivacyURL = "https://example.com/privacy";

		// The clock does not move here, so nothing scheduled with Invoke has run yet.
		Message("Start");
		Message("Update");
	}

	static GameObject Child(GameObject parent, string name)
	{
		GameObject child = new GameObject(name);
		child.transform.SetParent(parent.transform);
		return child;
	}

	/// <summary>
	/// Only a non-public instance method is found; for a public or absent one, GetMethod returns
	/// null.
	/// </summary>
	void Message(string method) => typeof(MainMenuScripting).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(menu, null);

	/// <summary>Runs frames until the clock has moved on by the given seconds.</summary>
	public void Wait(float seconds)
	{
		// Each pass moves the clock by at most FrameTime, which runs any Invoke call now due, and
		// then runs Update; a zero or negative wait runs no frame.
		float end = Time.time + seconds;
		while (Time.time < end)
		{
			Time.Advance(Math.Min(FrameTime, end - Time.time));
			Message("Update");
		}
	}

	/// <summary>One typed command: `wait <seconds>`, or `<method> [argument]` as a button's click, then a frame.</summary>
	public void Run(string line)
	{
		// Splits at the first space only, so "Buttons NoteOK" gives the method Buttons and the
		// argument NoteOK.
		string[] words = line.Trim().Split(' ', 2);
		string argument = words.Length > 1 ? words[1] : null;
		if (words[0] == "wait")
		{
			if (float.TryParse(argument, out float seconds))
				Wait(seconds);
			else
				Console.WriteLine("bad argument: wait takes seconds");
			return;
		}
		// DeclaredOnly keeps inherited public members such as Invoke from running as commands.
		MethodInfo method = typeof(MainMenuScripting).GetMethod(words[0], BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
		if (method == null)
		{
			Console.WriteLine("unknown command: " + words[0]);
			return;
		}
		ParameterInfo[] parameters = method.GetParameters();
		object[] arguments = new object[parameters.Length];
		// A single int parameter is parsed from the argument; any other single parameter gets the
		// text, or an empty string if none was typed, and methods with more parameters get null
		// for each.
		if (parameters.Length == 1 && parameters[0].ParameterType == typeof(int))
		{
			if (!int.TryParse(argument, out int number))
			{
				Console.WriteLine("bad argument: " + words[0] + " takes a whole number");
				return;
			}
			arguments[0] = number;
		}
		else if (parameters.Length == 1)
			arguments[0] = argument ?? "";
		// The menu method's exception arrives wrapped; printing its inner message keeps the
		// session going, and the frame below still runs.
		try
		{
			method.Invoke(menu, arguments);
		}
		catch (TargetInvocationException e)
		{
			Console.WriteLine("error in " + words[0] + ": " + e.InnerException.Message);
		}
		// This is one Update without any clock movement, so a call scheduled with Invoke waits for
		// a later wait command.
		Message("Update");
	}

	/// <summary>Prints what a player would see.</summary>
	public void Show()
	{
		var fields = typeof(MainMenuScripting).GetFields(BindingFlags.Public | BindingFlags.Instance);
		Console.WriteLine("shown: " + string.Join(" ", fields.Where(f => f.FieldType == typeof(GameObject) && ((GameObject)f.GetValue(menu)).activeSelf).Select(f => f.Name)));
		// Texts that are still empty end in "=" and are dropped.
		Console.WriteLine("texts: " + string.Join(" | ", fields.Where(f => f.FieldType == typeof(Text)).Select(f => f.Name + "=" + ((Text)f.GetValue(menu)).text).Where(t => !t.EndsWith("="))));
		Console.WriteLine("shop: " + string.Join(" ", Enumerable.Range(0, 5).Select(i => Slot(menu.GunSelectionPanel.transform.GetChild(i))))
			+ " | model " + string.Join(",", Enumerable.Range(0, 5).Where(i => menu.weaponModel.transform.GetChild(i).gameObject.activeSelf))
			+ " | range " + menu.RangeBar.fillAmount + " damage " + menu.DamageBar.fillAmount + " accuracy " + menu.AccuracyBar.fillAmount + " clip " + menu.ClipBar.fillAmount);
		// Stages print as 1 to 5 even though StagBtn is indexed 0 to 4.
		Console.WriteLine("levels open: " + string.Join(",", Enumerable.Range(1, 4).Where(i => menu.LevelSelectionPanel.transform.GetChild(i).GetComponent<Button>().interactable))
			+ " | level info " + (menu.LevelSelectionPanel.transform.GetChild(0).gameObject.activeSelf ? "on" : "off")
			+ " | animating levels " + string.Join(",", Enumerable.Range(0, 5).Where(i => menu.LvLBtn[i].GetComponent<Animator>().enabled))
			+ " stages " + string.Join(",", Enumerable.Range(1, 5).Where(i => menu.StagBtn[i - 1].GetComponent<Animator>().enabled))
			+ " | highlighted stage " + string.Join(",", Enumerable.Range(1, 5).Where(i => menu.StageSelectionPanel.transform.GetChild(i).GetChild(0).gameObject.activeSelf)));
		Console.WriteLine("sound: " + menu.SoundButton.GetComponent<Button>().image.sprite?.name + " volume " + AudioListener.volume);
	}

	/// <summary>
	/// A red channel of exactly 1 reads as owned; any other value reads as locked.
	/// </summary>
	static string Slot(Transform slot) => slot.GetComponent<Image>().sprite?.name + "/" + (slot.GetChild(0).GetComponent<Image>().color.r == 1 ? "owned" : "locked");
}
