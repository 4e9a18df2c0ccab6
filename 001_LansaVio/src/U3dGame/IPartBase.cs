/*
 * Abstract base for a part owned by a manager. The manager sets obj to itself when it first
 * creates the part, then calls Init with the part's data, and calls ResetData when existing data
 * is pushed back in.
 */
using CSUtils; 
using System;

namespace U3dGame
{
    /// <summary>
    /// 公共基类
    /// </summary>
    [Serializable]
    public abstract class IPartBase<TPartManage, TPartManageData, TPart, TPartData>
        where TPartManage : IPartManage<TPartManage, TPartManageData, TPart, TPartData>
        where TPartManageData : IPartManageData<TPartManage, TPartManageData, TPart, TPartData >
        where TPart : IPartBase<TPartManage, TPartManageData, TPart, TPartData>
        where TPartData : IPartData
    {
        private const string tag = "IPartBase";

        TPartManage _obj;
         
        protected internal abstract void Init(IPartData partData);
        protected internal abstract void ResetData(IPartData partData);
        public TPartManage obj { get => _obj; set => _obj = value; }
    }
}
