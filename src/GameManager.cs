/*
 * Scene manager exposed as a static instance set in Awake; it instantiates prefabs under a parent
 * and polls the screen width, rerunning DisplayManager.Init and raising onReSizeEvent when it
 * changes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using Component;

public class GameManager : BaseManager
{
	
	private static GameManager m_instance;

	public delegate void OnReSizeDelegate();

	public event OnReSizeDelegate onReSizeEvent;

	public int curScreenWidth;

	public static GameManager instance {
		get {
			return m_instance;
		}
	}

	void Awake () {

		m_instance = this;

		// If Init has not run yet this is 0, so the first Update reruns Init.
		curScreenWidth = DisplayManager.widthInPixels;
	}

	#region 处理游戏中的平台资源
	
	public GameObject Instantiate (GameObject prefab, Transform parent = null, bool needReActive = true)
	{
		var i = GameObject.Instantiate (prefab);

		if (parent != null) {
			i.transform.SetParent (parent);
			// Reset after parenting so the copy sits at the parent's origin at unit scale.
			i.transform.localPosition = Vector3.zero;
			i.transform.localScale = Vector3.one;
		}

		return i;
	}

	IEnumerator HandleAndroidGameObject (GameObject gameObject)
	{
		yield return new WaitForEndOfFrame ();

		// Equals(null) also catches destroyed Unity objects; toggling off and on reruns the
		// object's enable callbacks.
		if (gameObject != null && !gameObject.Equals (null) && gameObject.activeSelf) {
			gameObject.SetActive (false);
			gameObject.SetActive (true);
		}
			
	}
	#endregion


	#region Callbacks and Event Handling

	void Update ()
	{
		// Only width is compared, so a height-only change triggers nothing.
		if (curScreenWidth != Screen.width) {
			DisplayManager.GetInstance ().Init ();
			curScreenWidth = DisplayManager.widthInPixels;

			if (onReSizeEvent != null) {
				onReSizeEvent ();
			}
		}
	}
	#endregion
}
