/*
 * Declares one hook, OnOpen, that every window type must implement.
 */
using UnityEngine;

/// <summary>
/// 界面接口
/// </summary>
public interface IWindow
{
    void OnOpen();
}
