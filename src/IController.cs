/// <summary>
/// 操控者接口：移动组件(AMovement)每帧从这里读取输入
/// </summary>
public interface IController
{
    /// <summary>
    /// 水平方向输入，-1到1
    /// </summary>
    float GetMoveHorizontal();

    /// <summary>
    /// 前进方向输入(油门)，-1到1
    /// </summary>
    float GetMoveThrottle();

    /// <summary>
    /// 绕Y轴的转向输入，-1到1
    /// </summary>
    float GetRotateY();
}
