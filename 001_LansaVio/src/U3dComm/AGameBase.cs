using LansaVio;
using CSExcelTools;
using CSUtils;
using System;
using System.Collections.Generic;
using UIFrame;
using U3dUtils;
using UnityEngine;

namespace U3dComm
{
    /// <summary>
    /// Values start at 1, so default(EPlayState) is 0 and matches no state. The Reset members pair
    /// a countdown reset with either running or paused.
    /// </summary>
    public enum EPlayState
	{

        /// <summary>
        /// 正式游戏运行,恢复游戏
        /// </summary>
        play = 1,

        /// <summary>
        /// 暂停游戏
        /// </summary>
        pause = 2,

        /// <summary>
        /// 重置倒计时-->游戏运行
        /// </summary>
        ResetPlay = 3,

        /// <summary>
        /// 重置倒计时-->暂停游戏
        /// </summary>
        ResetPause = 4,
    }

    /// <summary>
    /// 游戏基类
    /// </summary>
    public interface IGameBase  
    {
        /// <summary>
        /// 游戏Root
        /// </summary>
        Transform root { get; }

        /// <summary>
        /// 从子分支线启动游戏! 使用'UUDataMgr.GetRoleUUData<TestData>()' 获取数据
        /// </summary>
        void BranchInitUI(Transform root, GameData data, string callLog = "");

        /// <summary>
        /// 获取wait的数据,注意：switch-case的效果
        /// paraDic: E_Para_Key.EventParaDic
        /// E_Para_Key.eIsFirstEnter
        /// </summary>
        void BranchSetData(CSimpleJSON.JSONNode jsonNode, Dictionary<string, System.Object> paraDic, string callLog = "");

        /// <summary>
        /// 游戏次要界面的暂停,重置倒计时,重置计步器的调用
        /// </summary>
        void BranchSetIsPlay(bool isPlay, Dictionary<string, System.Object> paraDic = null, string callLog = "");

        /// <summary>
        /// 游戏次要界面资源的销毁通知
        /// </summary>
        void BranchBack(string callLog = "");
    }
}
