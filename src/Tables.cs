/// <summary>
/// 导表类型，TableManager按此加载和查询表
/// </summary>
enum Tables
{
    Car,
    Marker
}
