using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

// The host: builds the scene, runs frames and reads one command a line from standard input:
// "click NAME", "back" or "wait SECONDS". After each it prints the open screens and what they show.
Scene.Build();
EngineHost.Frame();
Print();
string line;
while (!EngineHost.HasQuit && (line = Console.ReadLine()) != null) {
	string[] words = line.Trim().Split(' ', 2);
	if (words[0] == "click" && words.Length == 2) {
		Click(words[1]);
		EngineHost.Frame();
	} else if (words[0] == "back") {
		EngineHost.PressBack();
	} else if (words[0] == "wait" && words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds)) {
		EngineHost.Wait(seconds);
	} else {
		Console.WriteLine("Commands: click NAME, back, wait SECONDS");
		continue;
	}
	if (!EngineHost.HasQuit) {
		Print();
	}
}

static Transform[] OpenScreens() {
	return GameObject.Find("/UI Root/Camera").transform.children.Where(s => s.gameObject.activeSelf).ToArray();
}

// The open object of that name, in the top-most screen that has one.
static void Click(string name) {
	foreach (Transform screen in OpenScreens().Reverse()) {
		Transform target = screen.gameObject.GetComponentsInChildren<Transform>().FirstOrDefault(t => t.name == name);
		if (target != null) {
			UIEventListener.Click(target.gameObject);
			return;
		}
	}
	Console.WriteLine("Nothing open is named " + name);
}

static void Print() {
	foreach (Transform screen in OpenScreens()) {
		Console.WriteLine("[" + screen.name + "]");
		foreach (UILabel label in screen.gameObject.GetComponentsInChildren<UILabel>()) {
			Console.WriteLine("  " + label.name + ": " + label.text);
		}
		foreach (UITexture texture in screen.gameObject.GetComponentsInChildren<UITexture>()) {
			Console.WriteLine("  " + texture.name + ": " + texture.mainTexture?.name);
		}
		foreach (Transform check in screen.gameObject.GetComponentsInChildren<Transform>().Where(t => t.name.EndsWith("Check"))) {
			Console.WriteLine("  " + check.name + ": on");
		}
	}
}
