/*
 * Base for UI windows placed under the scene object named Canvas. Open only loads a prefab from
 * Resources and instantiates it. Init registers the window with WindowManager, puts a cover object
 * under Canvas, reparents the window there and then calls OnOpen. Dispose destroys the cover and
 * the window and unregisters it.
 */
using System;
using UnityEngine;

public abstract class BaseWindow : MonoBehaviour, IWindow
{
	private GameObject m_cover;

	public virtual void Init()
	{
		WindowManager.instance.AddWindow(this);
		GameObject canvasObj = GameObject.Find("Canvas");
		// The cover is parented before the window, so it is the earlier sibling under Canvas and
		// draws behind the window.
		m_cover = GameManager.instance.Instantiate(Resources.Load<GameObject>("UI/Window/Cover"), null, true);
		m_cover.transform.SetParent(canvasObj.transform);
		m_cover.transform.localPosition = new Vector3(0f, 0f);
		m_cover.transform.localScale = new Vector3(1f, 1f, 1f);

		gameObject.transform.SetParent(canvasObj.transform);
		gameObject.transform.localPosition = new Vector3(0f, 0f, 0f);
		gameObject.transform.localScale = new Vector3(1f, 1f, 1f);

		OnOpen();
	}

	public virtual void OnOpen()
	{
	}

	public virtual void OnClose()
	{
	}

	/// <summary>
	/// Open does not call Init; the subclasses here call it from their own Start.
	/// </summary>
	public static T Open<T>(string prefabPath) where T : BaseWindow
	{
		GameObject prefab = Resources.Load<GameObject>(prefabPath);

		return GameManager.instance.Instantiate(prefab, null, true).GetComponent<T>();
	}

	public virtual void Dispose()
	{
		UnityEngine.Object.Destroy(m_cover);
		UnityEngine.Object.Destroy(gameObject);
		WindowManager.instance.RemoveWindow(this);
	}
}
