/*
 * A component with no behaviour of its own, holding one static int counter shared by all
 * instances.
 */
using UnityEngine;

public class targetpod : MonoBehaviour {

	public static int targetCounter;
}
