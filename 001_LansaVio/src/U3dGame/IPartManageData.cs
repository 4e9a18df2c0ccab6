/*
 * Holds a manager's part data, one entry per type id, in a dictionary that is copied into
 * _partDataArr after every add or remove. The array is the serialized form: SerializeData copies
 * the dictionary into it, and DeSerializationData rebuilds the dictionary from it. PartDataGet<T>
 * reads the manager's static registry to turn a data type into the type id that serves as the key.
 */
using CSUtils; 
using System;
using System.Collections.Generic;
using System.Linq;

using CSUtils.WeProtoCore;

namespace U3dGame
{
    /// <summary>
    /// 组件管理器.数据.
    /// .规定组件的生命器必须数据管理器一致
    /// </summary>
    [Serializable]
    public abstract class IPartManageData<TPartManage, TPartManageData, TPart, TPartData> : WeProto
         where TPartManage : IPartManage<TPartManage, TPartManageData, TPart, TPartData>
         where TPartManageData : IPartManageData<TPartManage, TPartManageData, TPart, TPartData>
         where TPart : IPartBase<TPartManage, TPartManageData, TPart, TPartData>
         where TPartData : IPartData

    {
        const string _tag = "IPartManageData";
 
        /// <summary>
        /// 组件数据
        /// </summary>
        public Dictionary<CInt4, TPartData> partDataTypeId_partDataDic = new Dictionary<CInt4, TPartData>();
 
        /// <summary>
        /// The array's order follows dictionary enumeration; IPartManage.Init sorts it again by
        /// orderId.
        /// </summary>
        [AField(4, "组件数据Arr", "", 10)]
        public TPartData[] _partDataArr;

        /// <summary>
        /// 
        /// 必须检查.这个是否是注册组的传这个会出问题
        /// </summary>
        public virtual TPartData PartDataAdd(CInt4 typeId)
        {
            // Builds the data through WeProto from its type id; a result that is not a TPartData
            // is logged and returns null.
            TPartData partData = null;

            //这里不够智能 
            var obj = WeProto.GetWeProtoObj(typeId);
            if (obj != null)
            {
                partData = obj as TPartData;
            }
            if (partData == null)
            {
                CLog.i(_tag, "添加组件失败..partData==null.__");
                return null;
            }
            return PartDataAdd(partData);
        }

        /// <summary>
        /// 
        /// 必须检查.这个是否是注册组的传这个会出问题
        /// </summary>
        public virtual T PartDataAdd<T>() where T : TPartData
        {
            // Works like the type-id overload, but the object comes from WeProto.GetNewObj for T.
            T partData = null;
            //这里不够智能 
            var obj = WeProto.GetNewObj(typeof(T));
            if (obj != null)
            {
                partData = obj as T;
            }
            if (partData == null)
            {
                CLog.i(_tag, "添加组件失败..partData==null.__");
                return null;
            }
            return PartDataAdd(partData) as T;
        }

        /// <summary>
        /// 必须检查.这个是否是注册组的传这个会出问题
        /// </summary>
        public virtual TPartData PartDataAdd(TPartData partData)
        {
            if (partData == null)
            {
                CLog.i(_tag, "添加组件失败..partData==null.__");
                return null;
            }
             
            // An entry with the same type id is replaced, so the last data added for a type wins;
            // no part is touched here.
            if (partDataTypeId_partDataDic.ContainsKey(partData.m__typeId))
            {
                //目前是跳过.在外部会创建组件Obj.
            }
            partDataTypeId_partDataDic[partData.m__typeId] = partData;
            _partDataArr = partDataTypeId_partDataDic.Values.ToArray();
            return partData;
        }

        /// <summary>
        /// Returns true in every case; PartDataAdd logs and skips null entries.
        /// </summary>
        public bool PartDataAdds(params TPartData[] partDataArr)
        {
            for (int i = 0; i < partDataArr.Length; i++)
            {
                PartDataAdd(partDataArr[i]);
            }

            return true;
        }

        /// <summary>
        /// 
        /// 必须检查.这个是否是注册组的传这个会出问题
        /// </summary>
        public virtual bool PartDataRemove(TPartData partData)
        {
            if (partData == null)
            {
                CLog.E(_tag, "组件数据移除失败 partData==null.__");
                return false;
            }
            // Removal goes by type id, so any stored data with the same type id is removed, not
            // only this instance.
            return PartDataRemove(partData.m__typeId);
        }
        /// <summary>
        /// 
        /// 必须检查.这个是否是注册组的传这个会出问题
        /// </summary>
        public virtual bool PartDataRemove(CInt4 typeId)
        {
            // Returns false for a null id or for an id that is not stored; only the null case is
            // logged.
            if (typeId.isNull())
            {
                CLog.E(_tag, "组件数据移除失败 partData==null.__");
                return false;
            }
             
            if (!this.partDataTypeId_partDataDic.ContainsKey(typeId))
            {
                return false;
            }
            var vv = this.partDataTypeId_partDataDic.Remove(typeId);
             
            if (vv)
            {
                _partDataArr = partDataTypeId_partDataDic.Values.ToArray(); 
            }
               
            return vv;
        }
         
        public T PartDataGet<T>() where T : TPartData
        {
            var type = typeof(T);
              
            // Finds T's type id through the manager's static registry and returns the data stored
            // in this container under it. The factory is called only to learn the part type.
            // Returns null when T is not registered or not stored here.
            var link_partDatas = IPartManage<TPartManage, TPartManageData, TPart, TPartData>.registry_partDataType_partTemplateDic;
            var linkPart_linkPartDatas = IPartManage<TPartManage, TPartManageData, TPart, TPartData>.registry_partType_partDataTemplateDic;

             // The lookup uses the exact type, so a subclass of a registered data type returns
             // null.
             if(link_partDatas.TryGetValue(type,out var part))
            {
                var partObj = part() as TPart;

                var partType = partObj.GetType();
                if(linkPart_linkPartDatas.TryGetValue(partType, out var partData))
                {
                    return PartDataGet(partData.m__typeId) as T;
                }
            }

            return null;
        }
         
        public TPartData PartDataGet(CInt4 typeId)
        { 
            // A null type id is logged and returns null; an unknown id returns null without a log.
            if (typeId.isNull())
            {
                CLog.E(_tag, "组件数据移除失败 partData==null.__");
                return null;
            }
             
            if (!this.partDataTypeId_partDataDic.ContainsKey(typeId))
            {
                return null;
            }
             
            return this.partDataTypeId_partDataDic[typeId];
        }

        public override void SerializeData()
        {
            base.SerializeData();
            // Base serialization runs first, then the array is refreshed from the dictionary so it
            // holds every current entry.
            this._partDataArr = this.partDataTypeId_partDataDic.Values.ToArray();
        }

        public override  void DeSerializationData()
        {
            base.DeSerializationData();  
            // Entries are merged into the dictionary without clearing it first, and a repeated
            // type id keeps the later entry; a null array leaves the dictionary unchanged.
            if (_partDataArr != null)
            {
                for (int i = 0; i < _partDataArr.Length; i++)
                {
                    var partDataTemp = _partDataArr[i];

                    partDataTypeId_partDataDic[partDataTemp.m__typeId] = partDataTemp; 
                }
            }
           
        }


         
    } 

}
