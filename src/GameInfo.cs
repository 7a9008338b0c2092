using UnityEngine;

/// <summary>
/// 游戏信息类
/// </summary>
public class GameInfo
{
    /// <summary>
    /// Holds no data; only a default constructor is defined.
    /// </summary>
    public GameInfo()
    {
    }
}
