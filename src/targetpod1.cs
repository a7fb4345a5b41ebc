/*
 * The same shape as targetpod, with its own separate static counter.
 */
using UnityEngine;

public class targetpod1 : MonoBehaviour {

	public static int targetCounter;
}
