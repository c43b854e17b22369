/*
 * Prefab-backed window that only runs the shared NormalWindow setup when Unity starts it.
 */
using UnityEngine;

public class GuysWindow : NormalWindow {
	private const string PATH	    = "UI/Level/Window/Guys/";
	private const string NAME	    = "GuysWindow";
	public static string PB_PATH    = PATH + NAME;

	void Start () {
		base.Init ();
	}

	public GuysWindow(){

	}
}
