using System;
using System.Collections.Generic;
using System.Diagnostics;
using StruggleStart;
using CSUtils;
using CSimpleJSON;
using U3dComm;
using U3d_Runtime;
using AudioProcess;
using UnityEngine;
using UnityEngine.Events;
using AppGames.CoreGames;
using AppCore.CoreData;
using AppLogic.WWW_Modules;
using U3dHotfix.CoreData;
using AppLogic;
using AppLogic.NPC_Modules;
using U3dHotfix.NPC_Modules;

namespace U3dHotfix.IGames
{
    /// <summary>
    /// 资源
    /// </summary>
    [CSUtils.AWeProto]
    [System.Serializable()]
    public class MatArt : CSUtils.WeProtoCore.WeProto
    {
        const string _tag = "MatArt";
        public static readonly CSUtils.CInt4 m__TypeId = CSUtils.CInt4.Get(-1, -1, -1, -1);
        public static readonly string m__TypeTag = @"U3dHotfix.IGames.MatArt";
        public override CInt4 m__typeId { get { return m__TypeId; } }
        public override string m__typeTag { get { return m__TypeTag; } }
        public override CSUtils.WeProtoCore.WeProto GetNewObj() { return new MatArt(); }
        protected override void ClearData0() { InitData(); }
        private static ATitle4 _title4;
        private static CSUtils.AField a_id;
        private CSUtils.WeProtoCore.WeField o__id;
        [AField(52, "资源id", "", 10)]
        public string id = "";
        private static CSUtils.AField a_name;
        private CSUtils.WeProtoCore.WeField o__name;
        [AField(55, "资源名字", "", 10)]
        public string name = "";
        private static CSUtils.AField a_type;
        private CSUtils.WeProtoCore.WeField o__type;
        [AField(58, "资源类型", "", 10)]
        public EMatArtType type = EMatArtType.e00_video;
        private static CSUtils.AField a_video_url;
        private CSUtils.WeProtoCore.WeField o__video_url;
        [AField(80, "video_url", "", 10)]
        public string video_url = "";
        private static CSUtils.AField a_audio_url;
        private CSUtils.WeProtoCore.WeField o__audio_url;
        [AField(81, "audio_url", "", 10)]
        public string audio_url = "";
        private static CSUtils.AField a_image_url;
        private CSUtils.WeProtoCore.WeField o__image_url;
        [AField(82, "image_url", "", 10)]
        public string image_url = "";
        private static CSUtils.AField a_bgt_url;
        private CSUtils.WeProtoCore.WeField o__bgt_url;
        [AField(83, "bgt_url", "", 10)]
        public string bgt_url = "";
        private static CSUtils.AField a_ms;
        private CSUtils.WeProtoCore.WeField o__ms;
        [AField(84, "ms", "", 10)]
        public string ms = "";
        /// <summary>
        /// GetWeFieldDic must run before the defaults are recorded, because it lazily creates the
        /// static a_ descriptors. Called earlier, they can still be null.
        /// </summary>
        public void InitData()
        {
            id="";
            name="";
            type=EMatArtType.e00_video;
            video_url="";
            audio_url="";
            image_url="";
            bgt_url="";
            ms="";


            GetWeFieldDic();
            a_id.__defaultValue = id;
            a_name.__defaultValue = name;
            a_type.__defaultValue = type;
            a_video_url.__defaultValue = video_url;
            a_audio_url.__defaultValue = audio_url;
            a_image_url.__defaultValue = image_url;
            a_bgt_url.__defaultValue = bgt_url;
            a_ms.__defaultValue = ms;
        }
        public override System.Collections.Generic.Dictionary<CSUtils.WeProtoCore.WeProto, int> GetSubWeProtoObjDic(System.Collections.Generic.Dictionary<WeProtoCore.WeProto, int> dic = null)
        {
            // MatArt holds no nested WeProto fields, so the given dictionary comes back unchanged.
            // A new empty one is created when none is passed.
            if (dic == null) { dic = new System.Collections.Generic.Dictionary<WeProtoCore.WeProto, int>(); }
            return dic;
        }
        public override CSUtils.ATitle4 GetTitle4()
        {
            // Cached in a static field, so the first instance to ask is the one passed to ATitle4.
            if (_title4 != null) { return _title4; }
            _title4 = new CSUtils.ATitle4(this, -1, -1, -1, -1, @"U3dHotfix.IGames.MatArt", null, null, @"", 1, EFileType.Byte2);
            return _title4;
        }
        /// <summary>
        /// The AField descriptors are static and built once for all instances. Each instance gets
        /// its own WeField wrappers. The early return relies on the dictionary being filled only
        /// here, all at once. The indices 52..84 must match the AField attributes, the indexer and
        /// GetNewFieldObj.
        /// </summary>
        public override System.Collections.Generic.Dictionary<int, CSUtils.WeProtoCore.WeField> GetWeFieldDic()
        {
            if (this.__fieldIndex_fieldDic.Count > 0) { return this.__fieldIndex_fieldDic; }
            if (a_id == null){a_id = new CSUtils.AField(52, "id", "资源id", "", typeof(String), EBaseType.String, typeof(String), EBaseType.String, typeof(String), EBaseType.String, CSUtils.EFieldWeType.Write_Read, EMatType.Normal);}
            if (a_name == null){a_name = new CSUtils.AField(55, "name", "资源名字", "", typeof(String), EBaseType.String, typeof(String), EBaseType.String, typeof(String), EBaseType.String, CSUtils.EFieldWeType.Write_Read, EMatType.Normal);}
            // Lists the EMatArtType names separated by ◙. Keep it in step with the enum when a
            // value is added or renamed.
            if (a_type == null){a_type = new CSUtils.AField(58, "type", "资源类型", "e00_video◙e03_bgt◙e04_ms◙e01_audio◙e04_txt◙e02_img◙", typeof(EMatArtType), EBaseType.Enum, typeof(EMatArtType), EBaseType.Enum, typeof(EMatArtType), EBaseType.Enum, CSUtils.EFieldWeType.Write_Read, EMatType.Normal);}
            if (a_video_url == null){a_video_url = new CSUtils.AField(80, "video_url", "video_url", "", typeof(String), EBaseType.String, typeof(String), EBaseType.String, typeof(String), EBaseType.String, CSUtils.EFieldWeType.Write_Read, EMatType.Normal);}
            if (a_audio_url == null){a_audio_url = new CSUtils.AField(81, "audio_url", "audio_url", "", typeof(String), EBaseType.String, typeof(String), EBaseType.String, typeof(String), EBaseType.String, CSUtils.EFieldWeType.Write_Read, EMatType.Normal);}
            if (a_image_url == null){a_image_url = new CSUtils.AField(82, "image_url", "image_url", "", typeof(String), EBaseType.String, typeof(String), EBaseType.String, typeof(String), EBaseType.String, CSUtils.EFieldWeType.Write_Read, EMatType.Normal);}
            if (a_bgt_url == null){a_bgt_url = new CSUtils.AField(83, "bgt_url", "bgt_url", "", typeof(String), EBaseType.String, typeof(String), EBaseType.String, typeof(String), EBaseType.String, CSUtils.EFieldWeType.Write_Read, EMatType.Normal);}
            if (a_ms == null){a_ms = new CSUtils.AField(84, "ms", "ms", "", typeof(String), EBaseType.String, typeof(String), EBaseType.String, typeof(String), EBaseType.String, CSUtils.EFieldWeType.Write_Read, EMatType.Normal);}
            if(o__id==null){o__id = new CSUtils.WeProtoCore.WeField(this, a_id);}
            if(o__name==null){o__name = new CSUtils.WeProtoCore.WeField(this, a_name);}
            if(o__type==null){o__type = new CSUtils.WeProtoCore.WeField(this, a_type);}
            if(o__video_url==null){o__video_url = new CSUtils.WeProtoCore.WeField(this, a_video_url);}
            if(o__audio_url==null){o__audio_url = new CSUtils.WeProtoCore.WeField(this, a_audio_url);}
            if(o__image_url==null){o__image_url = new CSUtils.WeProtoCore.WeField(this, a_image_url);}
            if(o__bgt_url==null){o__bgt_url = new CSUtils.WeProtoCore.WeField(this, a_bgt_url);}
            if(o__ms==null){o__ms = new CSUtils.WeProtoCore.WeField(this, a_ms);}
            this.__fieldIndex_fieldDic[52] = this.o__id;
            this.__fieldIndex_fieldDic[55] = this.o__name;
            this.__fieldIndex_fieldDic[58] = this.o__type;
            this.__fieldIndex_fieldDic[80] = this.o__video_url;
            this.__fieldIndex_fieldDic[81] = this.o__audio_url;
            this.__fieldIndex_fieldDic[82] = this.o__image_url;
            this.__fieldIndex_fieldDic[83] = this.o__bgt_url;
            this.__fieldIndex_fieldDic[84] = this.o__ms;
            this.__fieldName_fieldDic["id"] = this.o__id;
            this.__fieldName_fieldDic["name"] = this.o__name;
            this.__fieldName_fieldDic["type"] = this.o__type;
            this.__fieldName_fieldDic["video_url"] = this.o__video_url;
            this.__fieldName_fieldDic["audio_url"] = this.o__audio_url;
            this.__fieldName_fieldDic["image_url"] = this.o__image_url;
            this.__fieldName_fieldDic["bgt_url"] = this.o__bgt_url;
            this.__fieldName_fieldDic["ms"] = this.o__ms;
            return this.__fieldIndex_fieldDic;
        }
        public override void GetTableShowData()
        {
            GetWeFieldDic();
            // Every field is set UnVisible, and each is built only once because of the null
            // checks.
            if(a_id.tableShow==null){a_id.tableShow = new ATableShow(a_id, EFieldShowType.UnVisible, "0", "100", null, 0, "");}
            if(a_name.tableShow==null){a_name.tableShow = new ATableShow(a_name, EFieldShowType.UnVisible, "0", "100", null, 0, "");}
            if(a_type.tableShow==null){a_type.tableShow = new ATableShow(a_type, EFieldShowType.UnVisible, "0", "100", null, 0, "");}
            if(a_video_url.tableShow==null){a_video_url.tableShow = new ATableShow(a_video_url, EFieldShowType.UnVisible, "0", "100", null, 0, "");}
            if(a_audio_url.tableShow==null){a_audio_url.tableShow = new ATableShow(a_audio_url, EFieldShowType.UnVisible, "0", "100", null, 0, "");}
            if(a_image_url.tableShow==null){a_image_url.tableShow = new ATableShow(a_image_url, EFieldShowType.UnVisible, "0", "100", null, 0, "");}
            if(a_bgt_url.tableShow==null){a_bgt_url.tableShow = new ATableShow(a_bgt_url, EFieldShowType.UnVisible, "0", "100", null, 0, "");}
            if(a_ms.tableShow==null){a_ms.tableShow = new ATableShow(a_ms, EFieldShowType.UnVisible, "0", "100", null, 0, "");}
        }
        public override object this[int fieldIndex]
        {
            get { 
                switch (fieldIndex){
                    case 52: return this.id; 
                    case 55: return this.name; 
                    case 58: return this.type; 
                    case 80: return this.video_url; 
                    case 81: return this.audio_url; 
                    case 82: return this.image_url; 
                    case 83: return this.bgt_url; 
                    case 84: return this.ms; 
                }
                // An unknown index yields boxed int 0, not null.
                return 0;
            }
            // Conversion errors never leave the setter. They are logged and the field keeps its
            // old value. An unknown index is ignored silently.
            set
            {
                CSUtils.WeProtoCore.WeField weField;
                try
                {
                    switch (fieldIndex){
                        case 52: this.id= Convert.ToString(value); break; 
                        case 55: this.name= Convert.ToString(value); break; 
                        // The enum arrives as a number. A name string such as "e01_audio" makes
                        // Convert.ToInt32 throw, and that is logged below. An out-of-range number
                        // is stored without a check.
                        case 58: this.type= (EMatArtType)Convert.ToInt32(value); break; 
                        case 80: this.video_url= Convert.ToString(value); break; 
                        case 81: this.audio_url= Convert.ToString(value); break; 
                        case 82: this.image_url= Convert.ToString(value); break; 
                        case 83: this.bgt_url= Convert.ToString(value); break; 
                        case 84: this.ms= Convert.ToString(value); break; 
                    }
                }
                catch (Exception ex)
                {
                    // Captured here so the log shows where the failed assignment came from.
                    StackTrace st = new StackTrace(true);
                    if (this.__fieldIndex_fieldDic.ContainsKey(fieldIndex))
                    {
                        weField = this.__fieldIndex_fieldDic[fieldIndex];
                        CSUtils.CLog.Ex(_tag, string.Format("设置数据错误......field={0}.....value={1}", weField, value), ex, st);
                    }
                    else { CSUtils.CLog.Ex(_tag, string.Format("设置数据错误......index={0}.....value={1}", fieldIndex, value), ex, st); }
                }
            }
        }
        /// <summary>
        /// All fields here are scalars, so the current values are returned. An unknown index gives
        /// 0.
        /// </summary>
        public override object GetNewFieldObj(int fieldIndex, int len1 = 0, int len2 = 0)
        {
            switch (fieldIndex){
                case 52: return this.id;
                case 55: return this.name;
                case 58: return this.type;
                case 80: return this.video_url;
                case 81: return this.audio_url;
                case 82: return this.image_url;
                case 83: return this.bgt_url;
                case 84: return this.ms;
            }
            return 0;
        }


        const string _tag2 = "MatArt";
        /// <summary>
        /// Process-wide registry shared by all callers, keyed by asset id. Only Parse writes to it.
        /// </summary>
        static Dictionary<string, MatArt> matId_matObjDic = new Dictionary<string, MatArt>();
        /// <summary>
        /// The static constructor runs the first time MatArt is touched, so CUrlPathUtil has no
        /// id-to-URL resolver until then. It assigns rather than adds, replacing any resolver set
        /// earlier.
        /// </summary>
        static MatArt() { U3dComm.CUrlPathUtil.onIdGetUrlEvent = GetMatUrl; }
        /// <summary>
        /// Each string must hold one JSON object for one asset. A bad entry is logged and skipped
        /// while the rest still load. A null array does nothing. Entries are only added or
        /// replaced, so repeated calls accumulate, and a later entry with the same id overwrites
        /// the earlier one.
        /// </summary>
        public static void Parse(string[] arr)
        {
            if (arr == null) { return; }
            for (int i = 0; i < arr.Length; i++)
            {
                try
                {
                    JSONNode node = JSON.Parse(arr[i]);
                    MatArt o = new MatArt();
                    JSON.CopyToWeProto(node, o);
                    matId_matObjDic[o.id] = o;
                }
                catch (Exception ex)
                {
                    CSUtils.CLog.Ex(_tag, "资源解析错误...." + arr[i], ex);
                }
            }
        }
        /// <summary>
        /// An unknown id gives an empty string, not null. matId must not be null, since
        /// Dictionary.ContainsKey throws on a null key.
        /// </summary>
        public static string GetMatUrl(string matId)
        {
            if (matId_matObjDic.ContainsKey(matId)) { return matId_matObjDic[matId].GetMatUrl(); }
            return "";
        }
        /// <summary>
        /// Returns only the URL field that matches type. Any other value, e04_txt included, gives
        /// an empty string even when some URL field is filled.
        /// </summary>
        public string GetMatUrl()
        {
            switch (this.type)
            {
                case EMatArtType.e00_video: return this.video_url;
                case EMatArtType.e01_audio: return this.audio_url;
                case EMatArtType.e02_img: return this.image_url;
                case EMatArtType.e03_bgt: return this.bgt_url;
                case EMatArtType.e04_ms: return this.ms;
            }
            return "";
        }

    }//end class
}//end namespace
