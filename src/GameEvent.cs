/// <summary>
/// 无参数的游戏事件
/// </summary>
public delegate void GameEvent();

/// <summary>
/// 带一个参数的游戏事件
/// </summary>
/// <param name="arg">事件参数</param>
public delegate void GameEvent<T>(T arg);

/// <summary>
/// 安卓SDK回调事件（无参数）
/// </summary>
public delegate void AndroidSDKGameEvent();

/// <summary>
/// 安卓SDK回调事件，参数为SDK返回的结果
/// </summary>
/// <param name="arg">SDK返回的结果</param>
public delegate void AndroidSDKGameEvent<T>(T arg);

/// <summary>
/// GameCenter登录结果回调
/// </summary>
/// <param name="success">是否登录成功</param>
public delegate void GameCenterSign(bool success);

/// <summary>
/// 排行榜分数上传结果回调
/// </summary>
/// <param name="success">是否上传成功</param>
public delegate void UploadLeaderboard(bool success);

/// <summary>
/// 成就进度上传结果回调
/// </summary>
/// <param name="success">是否上传成功</param>
public delegate void UploadAchievement(bool success);
