/*
 * Describes one game type and registers it. The constructor adds each new instance to
 * GameTypeList's id dictionary, its per-class list and the full list, so creating the object is
 * the registration. __Register later attaches a factory delegate to every info that shares a game
 * class, which is how several type ids can run through one class.
 */
using System;
using System.Collections.Generic;

namespace U3dHotfix.IGames
{
    /// <summary>
    /// 游戏信息
    /// </summary>
    public class LGameInfo
    {
        const string _tag = "LGameInfo";
        /// <summary>
        /// 游戏id
        /// </summary>
        /// <value>The type identifier.</value>
        public int typeId { get; }
        /// <summary>
        /// 游戏类型名字
        /// </summary>
        /// <value>The name of the game type.</value>
        public string gameTypeName { get; }
        /// <summary>
        /// 游戏类型类,一种互动一个类.
        /// 不同的typeId的游戏可以调用同一个类运行
        /// 例如:15气泡/16排序/17小卡片填空 这三个id的互动可以使用同一个LGameInfo.gameClassType游戏类
        /// </summary>
        /// <value>The type of the game class.</value>
        public Type gameClassType { get; }
        /// <summary>
        /// 单实例游戏互动 是否共享实例
        /// 一个游戏类只有一个共享实例,所有调用gameClassType的通过不同的参数调用
        /// 例如:10视频互动也属于单实例游戏,当第一次new时在m_singleInstance中存储该实例,下次再调用相当于该实例.SetData
        /// </summary>
        /// <value><c>true</c> if this instance single; otherwise, <c>false</c>.</value>
        public bool multipleInstancesIsShare { get; }
        /// <summary>
        /// 互动游戏预设体（不包含.prefab）
        /// </summary>
        /// <value>The prefab path.</value>
        public string prefabPath { get; }
        /// <summary>
        /// 游戏预设体名字
        /// </summary>
        public string prefabName { get; }
        /// <summary>
        /// 本关卡作者
        /// </summary>
        public object e3dAuthor { get; }
        public LGameInfo(int typeId, string gameTypeName, Type gameClassType, bool multipleInstancesIsShare, string prefabPath = "", object e3dAuthor = null)
        {
            this.typeId = typeId;
            this.gameTypeName = gameTypeName;
            this.gameClassType = gameClassType;
            this.multipleInstancesIsShare = multipleInstancesIsShare;
            // The name keeps the path's case while the stored path is lowercased; for
            // ".../GSimple1001_InteractGameManage/GSimple1001_InteractGameManage" the name is
            // "GSimple1001_InteractGameManage". A null path throws at ToLower before any
            // registration.
            this.prefabName = System.IO.Path.GetFileName(prefabPath);
            this.prefabPath = prefabPath.ToLower();
            this.e3dAuthor = e3dAuthor;

            // A repeated id overwrites this entry, though both objects stay in the lists.
            GameTypeList.gameType_gameInfoDic[typeId] = this;
            if (!GameTypeList.gameDirName_gameInfoListDic.ContainsKey(this.gameClassType))
            {
                GameTypeList.gameDirName_gameInfoListDic[this.gameClassType] = new List<LGameInfo>();
            }
            GameTypeList.gameDirName_gameInfoListDic[this.gameClassType].Add(this);
            GameTypeList.gameInfoList.Add(this);
        }
        public static void __Register(Type gameClassType,Func<InteractGameBase> onGetNewInteractObj)
        {
            if (!GameTypeList.gameDirName_gameInfoListDic.ContainsKey(gameClassType))
            {
                // Only logs; the lookup below then throws KeyNotFoundException if reached, so a
                // class must be registered before its factory.
                CSUtils.CLog.Ex(_tag, "超级错误........." + gameClassType.FullName);
            }
            List<LGameInfo> listInfo = GameTypeList.gameDirName_gameInfoListDic[gameClassType];
            // Every info for the class gets the same factory, replacing any earlier one.
            for (int i = 0; i < listInfo.Count; i++)
            {
                listInfo[i].onGetNewInteractObj = onGetNewInteractObj;
            }
        }
        /// <summary>
        /// Null until __Register runs for this info's class.
        /// </summary>
        public Func<InteractGameBase> onGetNewInteractObj;
    }
}
