/*
 * Registers the CMusicInteract data records. The parameterless overload passes
 * WeProto.RegisterWeProtoType to the overload that takes any register action, and that overload
 * calls the action once per record with four numbers, a prototype instance, a label and two null
 * factories. Passing a different action lets a caller collect the same table without registering
 * it.
 */
using System;
using CSUtils;
using CSUtils.WeProtoCore;
using U3dHotfix.IGames;

namespace AutoCodeWeProto
{
    /// <summary>
    /// 数据类型
    /// 类型注册 RegisterWeProtoType: every WeProto record of CMusicInteract under the id its class
    /// declares (m__TypeId = CInt4.Get(1, 1, id, 1)), in the form of Register_U3dFixCommon
    /// </summary>
    public class Register_CMusicInteract
    {
        /// <summary>
        /// 类型注册
        /// </summary>
        public static void RegisterWeProtoType()
        {
            RegisterWeProtoType(WeProto.RegisterWeProtoType);
        }

        /// <summary>
        /// 类型注册
        /// </summary>
        public static void RegisterWeProtoType(Action<int, int, int, int,
            WeProto, string,
            Func<object>, Func<object>> onRegisterWeProtoType)
        {
            CLog.i("AutoCodeWeProto", $"WeProto数据类型注册..........{nameof(Register_CMusicInteract)}");

            // The third number is the record id and matches the number in each class name; the
            // first, second and fourth numbers are the same in every row.
            onRegisterWeProtoType(1, 1, 1001, 1, new GSimple1001_InitData(), "互动列表播放器", null, null);
            onRegisterWeProtoType(1, 1, 1002, 1, new GSimple1002_InitData(), "单个互动播放器", null, null);
            onRegisterWeProtoType(1, 1, 1003, 1, new GSimple1003_InitData(), "视频播放器", null, null);
            onRegisterWeProtoType(1, 1, 1004, 1, new GWait1004_InitData(), "调音器", null, null);
            onRegisterWeProtoType(1, 1, 1013, 1, new GRhythm1013_InitData(), "学习和弦", null, null);
            onRegisterWeProtoType(1, 1, 1014, 1, new GRhythm1014_InitData(), "六线谱/游戏谱", null, null);
            onRegisterWeProtoType(1, 1, 1020, 1, new GAnswer1020_InitData(), "选择题", null, null);
            onRegisterWeProtoType(1, 1, 1100, 1, new GWait1100_InitData(), "和弦-视频教学", null, null);
            onRegisterWeProtoType(1, 1, 1101, 1, new GWait1101_InitData(), "定制曲谱-概览", null, null);
            onRegisterWeProtoType(1, 1, 1102, 1, new GWait1102_InitData(), "定制曲谱-和弦评测/等待和弦互动", null, null);
            onRegisterWeProtoType(1, 1, 1200, 1, new GRhythm1200_InitData(), "和弦-视频练习", null, null);
            // This id comes from the _GAME_ID_GRhythm constant rather than a literal.
            onRegisterWeProtoType(1, 1, _GAME_ID_GRhythm.Rhythm_AI, 1, new GRhythm1201_InitData(), "整首曲谱练习", null, null);
            onRegisterWeProtoType(1, 1, 1202, 1, new GRhythm1202_InitData(), "节奏-视频讲解", null, null);
            // IGPlayData is listed under id 11101.
            onRegisterWeProtoType(1, 1, 11101, 1, new IGPlayData(), "互动播放数据", null, null);
        }
    }
}
