/*
 * Abstract data types for parts, serialized through WeProto; PartData is the base that
 * configuration classes derive from.
 */
using CSUtils; 
using System;

using CSUtils.WeProtoCore;

namespace U3dGame
{
    /// <summary>
    ///  From---PartData----PartCfgData
    ///  IPartBase
    /// </summary>
    [Serializable]
    public abstract class IPartData : WeProto
    {
        /// <summary>
        /// 链接数据从外部--这个是显式的体现
        /// </summary>
        public IPartData link_partDataCfg; 

        public CInt4 link_partDataCfgId { get; protected set; }

        /// <summary>
        /// Set by PartCfg.RegisterCfg to the path a config is registered under.
        /// </summary>
        public CInt4 onlyPath { get; set; }

    }


    [Serializable]
    public abstract class PartData : IPartData
    { 
    }
}
