// A small working replacement of the iTween tweening library: RotateTo with the keys that the game
// passes ("rotation" in Euler degrees, "time", "islocal", "easeType" linear, "loopType" pingPong).
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {
	public enum EaseType { linear }
	public enum LoopType { none, pingPong }

	Vector3 from, to;
	float time, elapsed;
	bool isLocal, pingPong;

	public static Hashtable Hash (params object[] args) {
		Hashtable table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
		return table;
	}

	// The object turns to the rotation over that much scaled time, linearly.
	public static void RotateTo (GameObject target, Hashtable args) {
		iTween tween = target.AddComponent<iTween>();
		tween.isLocal = args["islocal"] is bool local && local;
		tween.pingPong = args["loopType"] is LoopType loop && loop == LoopType.pingPong;
		tween.time = Convert.ToSingle(args["time"]);
		tween.to = (Vector3)args["rotation"];
		tween.from = tween.isLocal ? target.transform.localEulerAngles : target.transform.eulerAngles;
	}

	void Update () {
		elapsed += Time.deltaTime;
		float f = elapsed / time;
		if (pingPong) f = 1 - Math.Abs(f % 2 - 1);
		else if (f >= 1) { f = 1; enabled = false; }
		Vector3 e = new Vector3(Turn(from.x, to.x, f), Turn(from.y, to.y, f), Turn(from.z, to.z, f));
		if (isLocal) transform.localEulerAngles = e;
		else transform.eulerAngles = e;
	}

	// Along the shorter way round.
	static float Turn (float a, float b, float f) { return a + ((b - a) % 360 + 540) % 360 * f - 180 * f; }
}
