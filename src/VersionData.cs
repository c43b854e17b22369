/// <summary>
/// 版本数据
/// </summary>

[System.Serializable]
public class VersionData
{

    public VersionBodyData body;
    public int type;
    /// <summary>
    /// ShowVersionView prompts only when error is 0 and type is above 0.
    /// </summary>
    public int error;

}

[System.Serializable]
public class VersionBodyData
{
    public string url;
    public string message;
}
