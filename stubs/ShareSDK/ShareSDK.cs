// Stand-in for ShareSDK (share service): a share answers shareHandler with Success on the next
// frame, as if the player had shared to the first platform offered.
using System.Collections;
using UnityEngine;

namespace cn.sharesdk.unity3d
{
    public enum ResponseState
    {
        Begin,
        Success,
        Fail,
        Cancel
    }

    public enum PlatformType
    {
        WeChat,
        WeChatMoments,
        QQ,
        QZone,
        SinaWeibo
    }

    public class ShareContent
    {
        internal string text;
        internal string url;

        public void SetText(string text)
        {
            this.text = text;
        }

        public void SetUrl(string url)
        {
            this.url = url;
        }
    }

    public class ShareSDK : MonoBehaviour
    {
        public delegate void EventHandler(int reqID, ResponseState state, PlatformType type, Hashtable data);

        public EventHandler shareHandler;

        private int lastReqID;

        /// <summary>
        /// No platform menu is shown and x and y are ignored; a null or empty list reports WeChat
        /// as the platform shared to.
        /// </summary>
        public int ShowPlatformList(PlatformType[] platforms, ShareContent content, int x, int y)
        {
            int reqID = ++lastReqID;
            PlatformType platform = platforms != null && platforms.Length > 0 ? platforms[0] : PlatformType.WeChat;
            Debug.Log("ShareSDK share to " + platform + ": " + content.text + " " + content.url);
            Engine.Later(1, delegate ()
            {
                if (shareHandler != null)
                {
                    shareHandler(reqID, ResponseState.Success, platform, new Hashtable());
                }
            });
            return reqID;
        }
    }
}
