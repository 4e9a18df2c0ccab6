/// <summary>
/// 普通单例：Instance 第一次访问时 new 出来。与 ILComm.IDorreRixton 是同一个单例，共用它的实例
/// </summary>
public abstract class Singleton<T> : ILComm.IDorreRixton<T> where T : class, new()
{
}
