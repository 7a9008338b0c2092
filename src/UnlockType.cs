/// <summary>
/// 解锁条件类型，解锁配置"type|target|gold"中的type按名字解析为此枚举
/// </summary>
public enum UnlockType
{
    /// <summary>
    /// 无条件，直接获得
    /// </summary>
    None,
    /// <summary>
    /// 花费金币解锁
    /// </summary>
    GoldCount
}
