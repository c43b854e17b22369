/*
 * Static helpers that turn world positions into canvas-center UI coordinates using
 * DisplayManager's cameras and scale, convert Unix timestamps, and free memory.
 */
namespace GameLib
{
	using System;

	using DG.Tweening;
	using UnityEngine;
	using UnityEngine.UI;

	public class Util
	{

		// 将UI组件世界坐标转为屏幕坐标
		public static Vector3 UIWorldToScreenPoint (Transform target)
		{

			// 取得目标的相对坐标系
			Camera cam = DisplayManager.uiCamera.gameObject.GetComponent<Camera> ();
			Vector3 posi = RectTransformUtility.WorldToScreenPoint (cam, target.position);

			return UIScalePoint (posi);
		}

		// 将Mesh组件世界坐标转为屏幕坐标
		public static Vector3 MainCameraObjectWorldToScreenPoint (Vector3 position)
		{

			// 取得目标的相对坐标系
			Camera cam = DisplayManager.mainCamera.gameObject.GetComponent<Camera> ();
			Vector3 posi = RectTransformUtility.WorldToScreenPoint (cam, position);

			return UIScalePoint (posi);
		}

		// 缩放适配点
		public static Vector3 UIScalePoint (Vector3 pos)
		{
			// Divides pixels by uiScale and moves the origin to the center; e.g. uiScale 2 with cx
			// 300 and cy 500 maps pixel (600, 1000) to (0, 0). z becomes 0.
			return new Vector3 (pos.x / DisplayManager.uiScale - DisplayManager.cx, pos.y / DisplayManager.uiScale - DisplayManager.cy, 0);
		}

		public static int GetUnixTimestamp ()
		{
			DateTime TimeStart = DateTime.Now;
			DateTime TimeStop = TimeZone.CurrentTimeZone.ToLocalTime (new DateTime (1970, 1, 1)); 
			// Whole seconds since the epoch, rounded; the epoch is moved to local time to line up
			// with DateTime.Now.
			return (int)Math.Round ((TimeStart - TimeStop).TotalSeconds);
		}

		public static DateTime getTime (string time)
		{
			// unix时间戳 需要.ToLocalTime把utc转到当地时间
			DateTime time1 = TimeZone.CurrentTimeZone.ToLocalTime (new DateTime (1970, 1, 1));
			// Seven appended zeros multiply by ten million, turning seconds into 100-nanosecond
			// ticks; e.g. "60" becomes 600000000 ticks, one minute. A non-numeric string throws.
			long tictime = long.Parse (time + "0000000");
			// 秒数补上7个0即为Ticks
			TimeSpan toNow = new TimeSpan (tictime); //这是距离转换后的时间
			DateTime blogTime = time1.Add (toNow);

			return blogTime;
		}

		//当退出场景的时候应该清除其他资源（但是背景等，相对UI资源来说比较大，如果每次场景切换重新加载的时候就会比较卡，漂亮背景最好还是一次性全部加载完）
		public static void ClearMemory ()
		{
			GC.Collect ();
			Resources.UnloadUnusedAssets ();
		}


	}
}
