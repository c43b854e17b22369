/*
 * Keeps one lazily created shared list of windows and raises monitorEvent with the new count after
 * each add, each removal of a listed window and each clear.
 */
using System.Collections;

public class WindowManager {

	private static WindowManager m_instance;

	public delegate void MonitorDelegate(int windowNum);

	public event MonitorDelegate monitorEvent;

	private ArrayList m_Windows;

	public static WindowManager instance {
		get {
			if (m_instance == null) {
				m_instance = new WindowManager ();
			}

			return m_instance;
		}
	}

	public WindowManager ()
	{

		m_Windows = new ArrayList ();
	}

	/// <summary>
	/// Duplicates are kept; RemoveWindow takes out one occurrence per call.
	/// </summary>
	public void AddWindow(IWindow window) {

		m_Windows.Add (window);

		if (monitorEvent != null) {
			monitorEvent (m_Windows.Count);
		}
	}

	public void RemoveWindow(IWindow window) {

		if (m_Windows.Contains (window)) {
			m_Windows.Remove (window);

			if (monitorEvent != null) {
				monitorEvent (m_Windows.Count);
			}
		}
	}

	public void Clear() {
		m_Windows.Clear ();

		if (monitorEvent != null) {
			monitorEvent (m_Windows.Count);
		}
	}
}
