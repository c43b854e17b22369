/*
 * Raises onStartEvent with itself when Unity calls Start.
 */
using UnityEngine;

public class BaseManager : MonoBehaviour {

	public delegate void OnStartDelegate(BaseManager baseManager);

	public event OnStartDelegate onStartEvent;

	// Use this for initialization
	void Start () {

		onStartEvent (this);
	}
}
