/*
 * Manages the parts attached to one owner. A static registry, filled through
 * Registry_DataLinkPart, links each data type to a factory for its part and links each part type
 * back to a data template. Init takes a data container, orders its entries and builds one part per
 * entry. PartAdd, PartGet and PartRemove then keep the part dictionary, the part array and the
 * container in step. Each part type gets at most one part object, and that object is
 * re-initialised whenever new data for it arrives.
 */
using CSUtils;
using CSUtils.WeProtoCore;

using System;
using System.Collections.Generic;
using System.Linq;

namespace U3dGame
{
     
    /// <summary>
    /// 组件管理器.
    /// .规定组件的生命器必须数据管理器一致
    /// </summary>
    public abstract class IPartManage<TPartManage, TPartManageData, TPart, TPartData>
        where TPartManage : IPartManage<TPartManage, TPartManageData, TPart, TPartData>
        where TPartManageData : IPartManageData<TPartManage, TPartManageData, TPart, TPartData>
        where TPart : IPartBase<TPartManage, TPartManageData, TPart, TPartData>
        where TPartData : IPartData
    {
        /// <summary>
        /// 管理器数据..
        /// </summary>
        protected TPartManageData __data;

        /// <summary>
        /// Hook that runs after each part creation or reuse in _PartObjAdd, once Init has run on
        /// the part with its data.
        /// </summary>
        protected abstract void __PartObjAdd(TPartData partData, TPart part);



        #region 注册组件

        private static string _tag = $"IPartManage-{typeof(TPartManage)}-{typeof(TPartManageData)}-{typeof(TPart)}-{typeof(TPartData)}";
         
        /// <summary>
        /// partData--->partObj
        /// </summary>
        internal static Dictionary<Type, Func<object>> registry_partDataType_partTemplateDic = new Dictionary<Type, Func<object>>();
         
        /// <summary>
        /// Maps a part type to its data template; PartAdd&lt;T&gt; builds new data from the
        /// template, and PartRemove uses the template's type id. Like every static here, this table
        /// is separate for each set of type arguments.
        /// </summary>
        internal static Dictionary<Type, TPartData> registry_partType_partDataTemplateDic = new Dictionary<Type, TPartData>();
         
        /// <summary>
        /// partCfg-Obj
        /// </summary>
        internal static Dictionary<Type, Func<object>> registry_partCfgType_partObjDic = new Dictionary<Type, Func<object>>();

        /// <summary>
        /// Maps a part type to its config template; it is filled when a template is an IPartCfg and
        /// not a TPartData.
        /// </summary>
        internal static Dictionary<Type, IPartCfg> registry_partDataType_partCfgObjDic = new Dictionary<Type, IPartCfg>(); 
        
        internal static Dictionary<string, WeProto> registry_stringTag_partDataObjDic = new Dictionary<string, WeProto>();

        public static Type type_partCfg = typeof(PartCfg);

        /// <summary>
        /// The factory is called once here only to learn the part type, and its object is then
        /// discarded. If the factory yields no TPart, nothing is recorded, not even the tag.
        /// </summary>
        public static void Registry_DataLinkPart(WeProto weTemplate, string weTag, Func<object> onGetNewLinkObj, Func<object> onGetNewLinkObj2)
        {
            if (onGetNewLinkObj == null) { return; }

            var obj = onGetNewLinkObj();

            //link-obj
            var partObj_type = obj as TPart;
            if (partObj_type == null) { return; }
             
            var partObjType = partObj_type.GetType();

            //data-Type
            var partData_type = weTemplate as TPartData;
            // Data templates go into the data-type and part-type tables; otherwise a config
            // template goes into the two config tables.
            if (partData_type != null)
            {
                Type partDataType = partData_type.GetType();
                registry_partDataType_partTemplateDic[partDataType] = onGetNewLinkObj;

                registry_partType_partDataTemplateDic[partObjType] = partData_type;
            }
            else
            {
                //cfg-Type
                var partCfg_type = weTemplate as IPartCfg;

                if (partCfg_type != null)
                { 
                    var partCfgType = weTemplate.GetType();

                    registry_partCfgType_partObjDic[partCfgType] = onGetNewLinkObj;
                    registry_partDataType_partCfgObjDic[partObjType] = partCfg_type;
                }
            }
             
            registry_stringTag_partDataObjDic[weTag] = weTemplate;
        }

        public static List<WeProto> Registry_FindPartDatas(params string[] pratNames)
        {
            var list = new List<WeProto>();

            // Names pass through S_ClearRepeat first. Each matched tag adds the result of
            // GetNewObj on its template, not the template itself; unknown tags are skipped.
            pratNames = pratNames.S_ClearRepeat(n => n);
            for (int i = 0; i < pratNames.Length; i++)
            {
                if (registry_stringTag_partDataObjDic.ContainsKey(pratNames[i]))
                {
                    list.Add(registry_stringTag_partDataObjDic[pratNames[i]].GetNewObj());
                }
            }
            return list;

        }

        #endregion

        #region 组件添加,移除.获取

        /// <summary>
        /// partType---->partObj
        /// </summary>
        public Dictionary<Type, TPart> partType_partObjDic = new Dictionary<Type, TPart>();

        /// <summary>
        /// Snapshot of the part dictionary's values, rebuilt after each add or remove.
        /// </summary>
        protected TPart[] __partArr = new TPart[0];

        #endregion

        /// <summary>
        /// 初始化管理器...添加我们指定数据
        /// </summary>
        public virtual void Init(TPartManageData data)
        {
            // The container must be stored before parts are built, because _PartObjAdd returns
            // null while __data is unset.
            __data = data;

            //data
            {
                // Sorting by orderId sets the order in which parts are created and initialised:
                // data with orderIds 3, 1, 2 builds parts for 1, 2, 3 in turn.
                data._partDataArr = data.partDataTypeId_partDataDic.Values.OrderBy(n => n.m__typeId.orderId).ToArray();
            }

            //obj
            for (int i = 0; i < data._partDataArr.Length; i++)
            { 
                _PartObjAdd(data._partDataArr[i]); 
            }
        }
         
        /// <summary>
        ///  使用注册表
        /// </summary>
        public T PartAdd<T>() where T : TPart, new()
        {
            if (__data == null) { return null; }

            var type = typeof(T);

            //使用注册表
            if (registry_partType_partDataTemplateDic.ContainsKey(type))
            {
                TPart part;

                //存在就返回
                if (this.partType_partObjDic.ContainsKey(type))
                {
                    // An existing part is returned as it is; no new data is made and Init does not
                    // run again.
                    part = this.partType_partObjDic[type];
                }
                else
                {
                    TPartData partData = registry_partType_partDataTemplateDic[type].GetNewObj() as TPartData;
                    // Going through PartAdd stores the new data in the container before its part
                    // is built.
                    part = PartAdd(partData);
                }

                return part as T;
            }

            CLog.Ee(_tag, $"添加组件.失败.注册表中不存在_______{type.FullName}_____{this.GetType().FullName}");
            return null;
        }

        /// <summary>
        /// 获取指定组件.
        /// </summary>
        public T PartGet<T>() where T : TPart, new()
        {
            if (__data == null) { return null; }

            var type = typeof(T);

            if (this.partType_partObjDic.ContainsKey(type))
                return this.partType_partObjDic[type] as T;

            return null;
        }
         
        public void PartRemove<T>() where T : TPart, new()
        {
            var type = typeof(T);
            PartRemove(type);
        }
         
        public void PartRemove(TPart part)
        {
            var type = part.GetType();
            PartRemove(type);
        }
       
        public void PartRemove(Type partType)
        {
            if (__data == null) { return; }

            if (partType_partObjDic.ContainsKey(partType))
            {
                partType_partObjDic.Remove(partType);

                // The array is rebuilt at once so it no longer holds the removed part; the part
                // object itself gets no callback.
                __partArr = partType_partObjDic.Values.ToArray();

                //移除数据
                if (registry_partType_partDataTemplateDic.ContainsKey(partType))
                {
                    // The data stored under the template's type id is removed from the container,
                    // so a later Init will not rebuild this part.
                    __data.PartDataRemove(registry_partType_partDataTemplateDic[partType]);
                }
            }
            else { }
        }

        public TPart PartAdd(TPartData partData)
        {
            // Needs Init first. The data is stored before the part is built, and it replaces any
            // entry with the same type id.
            __data.PartDataAdd(partData);
            return this._PartObjAdd(partData);
        }
         
        protected TPart _PartObjAdd(TPartData partData)
        {
            if (__data == null||partData == null) { return null; }

            // Config data shares the PartData base but never gets a part object.
            if (partData.GetType().IsSubclassOf(type_partCfg))
            { return null; }//排除掉没用的数据

            var pType = partData.GetType();

            //查询和注册处是否注册了这个class 
            if (registry_partDataType_partTemplateDic.ContainsKey(pType))
            {
                var func = registry_partDataType_partTemplateDic[pType];
                //对象创建新结果
                TPart part;
                // The factory runs on every call to learn the part type, even when the part
                // already exists and the new object is dropped.
                var obj = func();
                var partObjType = obj.GetType();

                //存在就返回
                if (this.partType_partObjDic.ContainsKey(partObjType))
                {
                    part = this.partType_partObjDic[partObjType];
                }
                else
                {
                    part = obj as TPart;
                    this.partType_partObjDic[partObjType] = part;

                    __partArr = partType_partObjDic.Values.ToArray();

                    // The back-reference is set before Init so the part can reach its manager
                    // while it initialises.
                    part.obj = this as TPartManage;
                }


                // This runs for new and reused parts alike, so adding data for an existing part
                // re-initialises that part with the data.
                part.Init(partData);
                __PartObjAdd(partData, part);

                return part;
            }
            CLog.Ee(_tag, $"添加组件.失败.注册表中不存在___{partData.m__typeId}__{pType.FullName}_____{this.GetType().FullName}");
            return null; ;
        }

        /// <summary>
        /// Pushes fresh data into parts that already exist, through ResetData. Data whose type is
        /// not registered, or whose part does not exist, is skipped, and the container is not
        /// updated.
        /// </summary>
        protected void ResetPartDataArr(params PartData[] arr)
        {

           
            for (int i = 0; i < arr.Length; i++)
            {
                var data = arr[i];

                //查询和注册处是否注册了这个class 
                if (registry_partDataType_partTemplateDic.TryGetValue(data.GetType(), out var func))
                {
                    //对象创建新结果
                    TPart part;
                    var obj = func();
                    var partObjType = obj.GetType();

                    //存在就返回
                    if (this.partType_partObjDic.TryGetValue(partObjType, out part)) 
                    {
                        part.ResetData(data);
                    }
                }
            }
        }
    }
} 
