// Stand-in for Unity Ads (UnityEngine.Advertisements): showing an ad only logs.
namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        public static void Show()
        {
            Debug.Log("Advertisement.Show: no ad service");
        }
    }
}
