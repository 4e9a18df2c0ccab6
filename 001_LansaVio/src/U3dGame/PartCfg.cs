/*
 * Keeps static caches of configuration objects shared by every PartCfg subclass: by runtime type
 * for each onlyPath, by type id for each onlyPath, and by type id for each type across all paths.
 * RegisterCfg writes all three caches and then runs the InitCfgData hook. Each GetCfg overload
 * reads one cache and, on a miss, logs and builds a new object into that cache. GetList, GetArray
 * and GetSubCfgs read across all paths.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using CSUtils;

using CSUtils.WeProtoCore;

using U3dUtils;

namespace U3dGame
{
    /// <summary>
    /// 配置数据基类. 用于 从流中读取数据,或给流赋值数据数据
    /// 简易化的实体数据基类抽象
    /// 拆分简易单个数据.便于区分cs里面点前缀
    /// </summary>
    [Serializable]
    public abstract class PartCfg : PartData, IPartCfg
    {
        const string _tag = "PartCfg";

        #region 静态缓存. 

        /// <summary>
        /// ldPath-type-object
        /// 每个环境的类型数据
        /// </summary>
        protected static Dictionary<CInt4, Dictionary<Type, PartCfg>> onlyPath_cfgType_cfgObjDic = new Dictionary<CInt4, Dictionary<Type, PartCfg>>();

        /// <summary>
        /// ldPath-CInt4-object
        ///  通过id的对象
        /// </summary>
        protected static Dictionary<CInt4, Dictionary<CInt4, PartCfg>> onlyPath_cfgTypeId_cfgObjDic = new Dictionary<CInt4, Dictionary<CInt4, PartCfg>>();

        //为了type-->typeid. 多版配置准备
        /// <summary>
        /// 类型对象--操作
        /// </summary>
        protected static Dictionary<Type, Dictionary<CInt4, PartCfg>> cfgType_cfgTypeId_cfgObjDic = new Dictionary<Type, Dictionary<CInt4, PartCfg>>();
         

        #endregion

        #region 存取读静态数据接口

        /// <summary>
        /// Registering the same type or type id again overwrites the old entry in each cache.
        /// InitCfgData runs last, once the config can already be looked up.
        /// </summary>
        public static void RegisterCfg(CInt4 onlyPath, PartCfg cfg)
        {
            cfg.onlyPath = onlyPath;

            var type = cfg.GetType();

            //1:子ObjectPath级别
            if (!onlyPath_cfgType_cfgObjDic.ContainsKey(onlyPath))
            { onlyPath_cfgType_cfgObjDic[onlyPath] = new Dictionary<Type, PartCfg>(); }
            onlyPath_cfgType_cfgObjDic[onlyPath][type] = cfg;

            //2:子ObjectPath级别
            if (!onlyPath_cfgTypeId_cfgObjDic.ContainsKey(onlyPath))
            { onlyPath_cfgTypeId_cfgObjDic[onlyPath] = new Dictionary<CInt4, PartCfg>(); }
            onlyPath_cfgTypeId_cfgObjDic[onlyPath][cfg.m__typeId] = cfg;



            //3:全局type级别
            if (!cfgType_cfgTypeId_cfgObjDic.ContainsKey(type))
            { cfgType_cfgTypeId_cfgObjDic[type] = new Dictionary<CInt4, PartCfg>(); }
            cfgType_cfgTypeId_cfgObjDic[type][cfg.m__typeId] = cfg;

            cfg.InitCfgData();
        }


        public static PartCfg GetCfg(CInt4 onlyPath, Type type)
        {
            // 1:通过type 得到配置数据
            if (onlyPath.isNull())
            {
                // A null path or type is logged and returns null before any cache is touched.
                CLog.Ex(_tag, "ddddd..........");
                return null;
            }
            if (type == null)
            {
                CLog.Ex(_tag, "ddddd..........");
                return null;
            }

            // A missing path is logged and given an empty table so the type lookup below can go
            // on.
            if (!onlyPath_cfgType_cfgObjDic.ContainsKey(onlyPath))
            {
                CLog.Ee(_tag, string.Format("获取obj.cfg失败...onlyPath不存在....onlyPath={0}.......type={1}", onlyPath, type));

                onlyPath_cfgType_cfgObjDic[onlyPath] = new Dictionary<Type, PartCfg>();
            }

            //"不存在创建"
            if (!onlyPath_cfgType_cfgObjDic[onlyPath].ContainsKey(type))
            {
                //如果没有需要按需加载  编辑状态需要同步条件。烘焙模式不需要同步
                CLog.Ee(_tag, string.Format("获取obj.cfg失败...typeId不存在......onlyPath={0}.......type={1}", onlyPath, type));
                 
                // The new object goes only into this cache: onlyPath is not set, InitCfgData does
                // not run, and the other caches never see it. If the cast fails, null is stored
                // and returned.
                onlyPath_cfgType_cfgObjDic[onlyPath][type] = WeProto.GetNewObj(type) as PartCfg;
                
            }
            var tempObj = onlyPath_cfgType_cfgObjDic[onlyPath][type];

            return tempObj;
        }

        public static PartCfg GetCfg(CInt4 onlyPath, CInt4 typeId)
        {
            // 1:通过type 得到配置数据
            if (onlyPath.isNull())
            {
                CLog.Ex(_tag, "ddddd..........");
                return null;
            }
            if (typeId.isNull())
            {
                CLog.Ex(_tag, "ddddd..........");
                return null;
            }

            if (!onlyPath_cfgTypeId_cfgObjDic.ContainsKey(onlyPath))
            {
                CLog.Ee(_tag, string.Format("获取obj.cfg失败...onlyPath不存在.........onlyPath={0}.......typeId={1}", onlyPath, typeId));

                onlyPath_cfgTypeId_cfgObjDic[onlyPath] = new Dictionary<CInt4, PartCfg>();
            }
            //"不存在创建"
            if (!onlyPath_cfgTypeId_cfgObjDic[onlyPath].ContainsKey(typeId))
            {
                //如果没有需要按需加载  编辑状态需要同步条件。烘焙模式不需要同步
                CLog.Ee(_tag, string.Format("获取obj.cfg失败...typeId不存在.........onlyPath={0}.......typeId={1}", onlyPath, typeId));

                // Works like the type overload, but the object is built from the type id and only
                // the by-id cache receives it.
                onlyPath_cfgTypeId_cfgObjDic[onlyPath][typeId] = WeProto.GetWeProtoObj(typeId) as PartCfg;
            }

            var tempObj = onlyPath_cfgTypeId_cfgObjDic[onlyPath][typeId];

            return tempObj;

        }


        public static PartCfg[] GetSubCfgs(Type type)
        { 
            var list = new List<PartCfg>();

            var dic1 = PartCfg.onlyPath_cfgType_cfgObjDic.GetEnumerator();
            while (dic1.MoveNext())
            {
                var dic2 = dic1.Current.Value;

                foreach (var kvpType in dic2)
                {
                    // IsSubclassOf is strict, so configs of exactly this type are left out; a type
                    // registered under several paths appears once per path.
                    if (kvpType.Key.IsSubclassOf(type))
                    {
                        var tempArr = kvpType.Value;
                        list.Add(tempArr);
                    }
                }
            }

            return list.ToArray();
        }

        public static T[] GetArray<T>() where T : PartCfg
        {
            // Only configs registered as exactly T are returned; null means no config of that type
            // was ever registered.
            var partCfgs = GetList(typeof(T));
            if (partCfgs == null) { return null; }

            var cfgs = partCfgs.Select(n => n as T).ToArray();

            return cfgs;
        }

        public static PartCfg[] GetList(Type type)
        {
            if (cfgType_cfgTypeId_cfgObjDic.ContainsKey(type))
            {
                // Registrations with the same type id under different paths share one slot here,
                // so each type id appears once.
                return cfgType_cfgTypeId_cfgObjDic[type].Values.ToArray();
            }
            else
            {
                return null;
            }
        }

        #endregion

        #region 编辑绘制. 直接序列化存储. 需要时进行读取

        /// <summary>
        /// 
        /// 自动配置.根据obj的匹配必要数据?
        /// 
        /// 例如图片需要匹配对应UI框架里面的Image/go/目录下的可延生比较好
        /// 资源默认布局扩展
        /// </summary>
        public virtual void Prefab_AutoMatching(object prefabGo, GlobalObj globalObj)
        {

        }

        /// <summary>
        /// Empty hook that RegisterCfg runs once the config is in all three caches.
        /// </summary>
        public virtual void InitCfgData()
        {

        }

        #endregion
    }
}
