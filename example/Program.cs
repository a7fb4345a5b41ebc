// The start: it does the engine's part for the game's scripts. It builds a level's scene (Scene),
// runs it through the engine's stand-in at 50 frames a second as Android on an 800x480 screen, and
// takes commands from standard input, one a line (see README). Log lines go to standard error.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public static class Program {
	const float frame = 0.02f;

	public static void Boot () {
		Application.platform = RuntimePlatform.Android;
		Screen.width = 800;
		Screen.height = 480;
		Application.build = Scene.Build;
	}

	public static void Main () {
		Boot();
		for (string line; (line = Console.ReadLine()) != null;) Console.WriteLine(Run(line));
	}

	// Runs one command and answers with the screen, or says why it can't.
	public static string Run (string line) {
		string[] a = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		try {
			switch (a.FirstOrDefault()) {
			case "level":
				int level = int.Parse(a[1]);
				if (level < 0 || level > 21) return "no level " + level;
				Time.timeScale = 1;
				Application.LoadLevel(level);
				Engine.Frame(frame);
				break;
			case "wait":
				for (int i = (int)Math.Round(Number(a[1]) / frame); i > 0; i--) Engine.Frame(frame);
				break;
			case "click":
				Input.mousePosition = new Vector3(Number(a[1]), Number(a[2]), 0);
				Input.mouseDown = true;
				Engine.Frame(frame);
				break;
			case "key":
				Input.keyUp = Enum.Parse<KeyCode>(a[1]);
				Engine.Frame(frame);
				break;
			case "press":
			case "release":
				Press(a[1], a[0] == "press");
				break;
			case "send":
				object result = Find(a[1]).SendMessage(a[2], a.Length > 3 ? Number(a[3]) : null);
				if (result != null) return a[2] + " returned " + result + "\n" + ScreenText();
				break;
			case "move":
				Find(a[1]).transform.position = new Vector3(Number(a[2]), Number(a[3]), Number(a[4]));
				break;
			case "show":
				return Show(Find(a[1]));
			default:
				return "unknown command: " + line;
			}
		}
		catch (Exception e) {
			return "cannot do '" + line + "': " + e.Message;
		}
		return ScreenText();
	}

	static float Number (string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	static GameObject Find (string name) {
		return GameObject.scene.FirstOrDefault(g => g.name == name) ?? throw new ArgumentException("no object " + name);
	}

	// The on-screen buttons, as the scene wires them.
	static void Press (string button, bool down) {
		TimeController tc = Find("MainCamera").GetComponent<TimeController>();
		switch (button) {
		case "Fire":
			if (down) tc.btn_Fire();
			else tc.btn_Fired();
			break;
		case "BtnCar":
			if (down) tc.btn_Car();
			break;
		case "BtnCharacter":
			if (down) tc.btn_Chracter();
			break;
		case "Md":
			if (!down) break;
			Find("Md").SetActive(false);
			tc.enabled = true;
			Find("Paused").GetComponent<BoxCollider>().enabled = true;
			break;
		case "Resume":
			if (down) tc.GetComponent<GameDialogs>().Dia_Paused(false);
			break;
		default:
			throw new ArgumentException("no button " + button);
		}
	}

	// The HUD objects shown, the GUI buttons drawn, and timeScale.
	static string ScreenText () {
		StringBuilder s = new StringBuilder();
		GameObject cam = GameObject.scene.FirstOrDefault(g => g.tag == "MainCamera");
		for (int i = 0; cam && i < cam.transform.childCount; i++) {
			GameObject g = cam.transform.GetChild(i).gameObject;
			Image image = g.GetComponent<Image>();
			TextMesh text = g.GetComponent<TextMesh>();
			if (g.activeInHierarchy && !(image && !image.enabled)) s.AppendLine(g.name + (text ? " " + text.text : ""));
		}
		foreach (string button in GUI.drawn) s.AppendLine("button " + button);
		return s.Append("timeScale " + Time.timeScale).ToString();
	}

	static string Show (GameObject g) {
		Animation animation = g.GetComponent<Animation>();
		return g.name + (g.activeInHierarchy ? " active" : " inactive") + " position " + g.transform.position + " rotation " + g.transform.eulerAngles
			+ " scale " + g.transform.localScale + " tag " + g.tag + (animation ? " playing " + animation.playing : "")
			+ " scripts " + string.Join(",", g.GetComponents<MonoBehaviour>().Where(m => m.enabled).Select(m => m.GetType().Name));
	}
}
