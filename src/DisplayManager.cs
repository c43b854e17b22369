/*
 * Fits the UI to the device screen and publishes the results as static fields that other classes
 * read, such as the canvas, cameras, center offsets and uiScale. Init compares device pixels with
 * the 615 by 1024 design size, sets the CanvasScaler to match width or height, derives
 * design-space extents, sizes the orthographic camera and logs the values. A shared instance comes
 * from GetInstance.
 */
using UnityEngine;
using UnityEngine.UI;

internal class DisplayManager
{

	public static float CONFIG_SCREEN_WIDTH = 615f;
 
	public static float CONFIG_SCREEN_HEIGHT = 1024f;

	// 编辑器中配置的尺寸(适配于完美设计稿的尺寸)
	private float m_configScreenWidth;
	private float m_configScreenHeight;

	// 设备实际像素
	private int m_w;
	private int m_h;
	private float m_scaleX;
	private float m_scaleY;

	private static DisplayManager m_instance;

	public static GameObject mainCamera;
	public static GameObject canvas;
	public static GameObject uiCamera;
	public static float scale;

	public static int widthInPixels;
	public static int heightInPixels;
	public static float width;
	public static float height;

	public static float cx, cy;
	public static float c_left, c_right, c_top, c_bottom;
	public static float left, right, top, bottom;
	public static float uiScale;

	private int offsetYValue = 0;

	public DisplayManager ()
	{

	}

	public static DisplayManager GetInstance ()
	{

		if (m_instance == null) {
			m_instance = new DisplayManager ();
		}

		return m_instance;
	}

	/// <summary>
	/// Must run before anything reads the static fields; GameManager runs it again when the screen
	/// width changes.
	/// </summary>
	public void Init () {

		// 相机
		mainCamera = GameObject.Find ("MainCamera");

		// canvas
		canvas = GameObject.Find ("Canvas");
		uiCamera = GameObject.Find ("UICamera");

		// 编辑器中客户端宽高(适应于设计稿)
		m_configScreenWidth = CONFIG_SCREEN_WIDTH;
		m_configScreenHeight = CONFIG_SCREEN_HEIGHT;

		// 设置帧为60
		Application.targetFrameRate = 60;
				
		// 手机宽高
		m_w = Screen.width;
		m_h = Screen.height;
		widthInPixels = m_w;
		heightInPixels = m_h;

		// 手机和编辑器中的宽高差比值
		m_scaleX = m_w / CONFIG_SCREEN_WIDTH;
		m_scaleY = m_h / CONFIG_SCREEN_HEIGHT;

		CanvasScaler uiScaler = canvas.GetComponent<CanvasScaler>();

		// 重新设置屏幕放大缩小比例
		if (m_scaleX > m_scaleY) {
			scale = m_scaleY;
			m_configScreenHeight = m_h / m_scaleX;
			uiScaler.matchWidthOrHeight = 0f;
		} else {
			scale = m_scaleX;
			m_configScreenWidth = m_w / m_scaleY;
			uiScaler.matchWidthOrHeight = 1f;
		}

		width = m_configScreenWidth;
		height = m_configScreenHeight;

		cx = width / 2f;
		cy = height / 2f;
		c_left = -width / 2f;
		c_right = width / 2f;
		c_top = height / 2;
		c_bottom = -height / 2;
		left = 0;
		right = width;
		top = height - offsetYValue / 2;
		bottom = offsetYValue / 2;

		// Blends width and height ratios by matchWidthOrHeight, which is 0 or 1 here, so one ratio
		// is chosen; e.g. 1230 pixels over a 615 reference width gives 2.
		uiScale = m_w / uiScaler.referenceResolution.x * (1 - uiScaler.matchWidthOrHeight) + m_h / uiScaler.referenceResolution.y * uiScaler.matchWidthOrHeight;

		// Orthographic size is half the view height in world units, so 100 design units map to one
		// world unit.
		mainCamera.GetComponent<Camera> ().orthographicSize = cy / 100;

		Dump ();
	}

	private void Dump ()
	{
		Debug.Log (string.Format ("# CONFIG_SCREEN_WIDTH          = {0:F2}", CONFIG_SCREEN_WIDTH));
		Debug.Log (string.Format ("# CONFIG_SCREEN_HEIGHT         = {0:F2}", CONFIG_SCREEN_HEIGHT));
		Debug.Log (string.Format ("# display.widthInPixels        = {0:F2}", m_w));
		Debug.Log (string.Format ("# display.heightInPixels       = {0:F2}", m_h));
		Debug.Log (string.Format ("# display.width                = {0:F2}", width));
		Debug.Log (string.Format ("# display.height               = {0:F2}", height));
		Debug.Log (string.Format ("# display.cx                   = {0:F2}", cx));
		Debug.Log (string.Format ("# display.cy                   = {0:F2}", cy));
		Debug.Log (string.Format ("# display.left                 = {0:F2}", left));
		Debug.Log (string.Format ("# display.right                = {0:F2}", right));
		Debug.Log (string.Format ("# display.top                  = {0:F2}", top));
		Debug.Log (string.Format ("# display.bottom               = {0:F2}", bottom));
		Debug.Log (string.Format ("# display.c_left               = {0:F2}", c_left));
		Debug.Log (string.Format ("# display.c_right              = {0:F2}", c_right));
		Debug.Log (string.Format ("# display.c_top                = {0:F2}", c_top));
		Debug.Log (string.Format ("# display.c_bottom             = {0:F2}", c_bottom));
		Debug.Log (string.Format ("# display.uiScale              = {0:F2}", uiScale));
	}


	// remove all children
	public static void RemoveAllChildren (GameObject gameObject)
	{

		if (gameObject.transform.childCount > 0) {
			// childCount is read again each pass; detaching the child lowers it and ends the loop,
			// since Destroy waits 0.3 s and GetChild(0) would keep returning the same child.
			for (int i = gameObject.transform.childCount; i > 0; i = gameObject.transform.childCount) {
				var child = gameObject.transform.GetChild (0).gameObject;
				child.SetActive (false);
				GameObject.Destroy (child, 0.3f);
				child.transform.parent = null;
			}
		}
	}
}
