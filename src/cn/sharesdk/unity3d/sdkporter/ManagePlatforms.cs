using UnityEngine;
using cn.sharesdk.unity3d;

namespace cn.sharesdk.unity3d.sdkporter
{
    /// <summary>
    /// 平台管理类
    /// </summary>
    public class ManagePlatforms : MonoBehaviour
    {
        // Use this for initialization
        void Start()
        {
        }
    }
}
