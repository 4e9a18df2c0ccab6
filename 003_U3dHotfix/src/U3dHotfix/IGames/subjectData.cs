using System;
using System.Collections.Generic;
using System.Diagnostics;
using CSUtils;
using CSimpleJSON;
using U3dComm;
using U3d_Runtime;
using AudioProcess;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using AppGames.CoreGames;
using AppCore.CoreData;

namespace U3dHotfix.IGames
{
    [CSUtils.AWeProto]
    [System.Serializable()]
    public class subjectData : CSUtils.WeProtoCore.WeProto
    {
        const string _tag2 = "subjectData";
        public static readonly CSUtils.CInt4 m__TypeId = CSUtils.CInt4.Get(-1,-1,-1,-1);
        public static readonly string m__TypeTag = @"U3dHotfix.IGames.subjectData";
        public override CInt4 m__typeId { get { return m__TypeId; } }
        public override string m__typeTag { get { return m__TypeTag; } }
        public override CSUtils.WeProtoCore.WeProto GetNewObj() { return new subjectData(); }
        protected override void ClearData0() { InitData(); }
        private static ATitle4 _title4;
        private static CSUtils.AField a_type;
        private CSUtils.WeProtoCore.WeField o__type;
        [AField(51, "题目类型(1 图片类型，2 文字类型，3音频文字)", "", 10)]
        public int type = 0;
        private static CSUtils.AField a_title;
        private CSUtils.WeProtoCore.WeField o__title;
        [AField(53, "题目标题", "", 10)]
        public string title = "";
        private static CSUtils.AField a_pageAudio;
        private CSUtils.WeProtoCore.WeField o__pageAudio;
        /// <summary>
        /// This marks the field as EMatType.Mat. The AField built in GetWeFieldDic carries the same
        /// flag, so change both together.
        /// </summary>
        [AField(55, "题目音频", "", 10, eMatType = EMatType.Mat)]
        public string pageAudio = "";
        private static CSUtils.AField a_optionDataArr;
        private CSUtils.WeProtoCore.WeField o__optionDataArr;
        [AField(57, "选项数据数组", "", 10)]
        public optionData[] optionDataArr = new optionData[0];//选项数据数组
        private static CSUtils.AField a_explainAudio;
        private CSUtils.WeProtoCore.WeField o__explainAudio;
        // 题目讲解(选错两次之后的讲解音频)
        [AField(59, "题目讲解(选错两次之后的讲解音频)", "", 10, eMatType = EMatType.Mat)]
        public string explainAudio = "";

        /// <summary>
        /// GetWeFieldDic runs before the defaults are recorded so the static descriptors exist. The
        /// recorded default for optionDataArr is the same array instance the field holds.
        /// </summary>
        public void InitData()
        {
            type = 0;
            title = "";
            pageAudio = "";
            optionDataArr = new optionData[0];
            explainAudio = "";
            GetWeFieldDic();
            a_type.__defaultValue = type;
            a_title.__defaultValue = title;
            a_pageAudio.__defaultValue = pageAudio;
            a_optionDataArr.__defaultValue = optionDataArr;
            a_explainAudio.__defaultValue = explainAudio;
        }
        /// <summary>
        /// Adds every option to dic so nested optionData objects are reached with their parent. A
        /// null array adds nothing.
        /// </summary>
        public override System.Collections.Generic.Dictionary<WeProtoCore.WeProto, int> GetSubWeProtoObjDic(System.Collections.Generic.Dictionary<WeProtoCore.WeProto, int> dic = null)
        {
            if (dic == null) { dic = new System.Collections.Generic.Dictionary<WeProtoCore.WeProto, int>(); }
            {
                if (optionDataArr != null) { WeProtoCore.WeProto[] arr = this.optionDataArr; WeProtoCore.WeProtoExtend.WeArrToDic(arr, dic); }
            }
            return dic;
        }
        public override CSUtils.ATitle4 GetTitle4()
        {
            if (_title4 != null) { return _title4; }
            _title4 = new CSUtils.ATitle4(this, -1, -1, -1, -1, @"U3dHotfix.IGames.subjectData", null, null, @"", 1, EFileType.Byte2);
            return _title4;
        }
        public override System.Collections.Generic.Dictionary<int, CSUtils.WeProtoCore.WeField> GetWeFieldDic()
        {
            // Filled once per instance. The indices 51..59 must match the attributes, the indexer
            // and GetNewFieldObj.
            if (this.__fieldIndex_fieldDic.Count > 0) { return this.__fieldIndex_fieldDic; }
            if (a_type == null){a_type = new CSUtils.AField(51, "type", "题目类型(1 图片类型，2 文字类型，3音频文字)", "", typeof(Int32), EBaseType.Int32, typeof(Int32), EBaseType.Int32, typeof(Int32), EBaseType.Int32, CSUtils.EFieldWeType.Write_Read, EMatType.Normal);}
            if (a_title == null){a_title = new CSUtils.AField(53, "title", "题目标题", "", typeof(String), EBaseType.String, typeof(String), EBaseType.String, typeof(String), EBaseType.String, CSUtils.EFieldWeType.Write_Read, EMatType.Normal);}
            if (a_pageAudio == null){a_pageAudio = new CSUtils.AField(55, "pageAudio", "题目音频", "", typeof(String), EBaseType.String, typeof(String), EBaseType.String, typeof(String), EBaseType.String, CSUtils.EFieldWeType.Write_Read, EMatType.Mat);}
            // The array is described as Object, with optionData as its element type for both
            // conversion slots.
            if (a_optionDataArr == null){a_optionDataArr = new CSUtils.AField(57, "optionDataArr", "选项数据数组", "", typeof(optionData[]), EBaseType.Object, typeof(optionData), EBaseType.Unknow, typeof(optionData), EBaseType.Unknow, CSUtils.EFieldWeType.Write_Read, EMatType.Normal);}
            if (a_explainAudio == null){a_explainAudio = new CSUtils.AField(59, "explainAudio", "题目讲解(选错两次之后的讲解音频)", "", typeof(String), EBaseType.String, typeof(String), EBaseType.String, typeof(String), EBaseType.String, CSUtils.EFieldWeType.Write_Read, EMatType.Mat);}
            if(o__type==null){o__type = new CSUtils.WeProtoCore.WeField(this, a_type);}
            if(o__title==null){o__title = new CSUtils.WeProtoCore.WeField(this, a_title);}
            if(o__pageAudio==null){o__pageAudio = new CSUtils.WeProtoCore.WeField(this, a_pageAudio);}
            if(o__optionDataArr==null){o__optionDataArr = new CSUtils.WeProtoCore.WeField(this, a_optionDataArr);}
            if(o__explainAudio==null){o__explainAudio = new CSUtils.WeProtoCore.WeField(this, a_explainAudio);}
            this.__fieldIndex_fieldDic[51] = this.o__type;
            this.__fieldIndex_fieldDic[53] = this.o__title;
            this.__fieldIndex_fieldDic[55] = this.o__pageAudio;
            this.__fieldIndex_fieldDic[57] = this.o__optionDataArr;
            this.__fieldIndex_fieldDic[59] = this.o__explainAudio;
            this.__fieldName_fieldDic["type"] = this.o__type;
            this.__fieldName_fieldDic["title"] = this.o__title;
            this.__fieldName_fieldDic["pageAudio"] = this.o__pageAudio;
            this.__fieldName_fieldDic["optionDataArr"] = this.o__optionDataArr;
            this.__fieldName_fieldDic["explainAudio"] = this.o__explainAudio;
            return this.__fieldIndex_fieldDic;
        }
        public override void GetTableShowData()
        {
            GetWeFieldDic();
            if(a_type.tableShow==null){a_type.tableShow = new ATableShow(a_type, EFieldShowType.UnVisible, "0", "100", null, 0, "");}
            if(a_title.tableShow==null){a_title.tableShow = new ATableShow(a_title, EFieldShowType.UnVisible, "0", "100", null, 0, "");}
            if(a_pageAudio.tableShow==null){a_pageAudio.tableShow = new ATableShow(a_pageAudio, EFieldShowType.UnVisible, "0", "100", null, 0, "");}
            if(a_optionDataArr.tableShow==null){a_optionDataArr.tableShow = new ATableShow(a_optionDataArr, EFieldShowType.UnVisible, "0", "100", null, 0, "");}
            if(a_explainAudio.tableShow==null){a_explainAudio.tableShow = new ATableShow(a_explainAudio, EFieldShowType.UnVisible, "0", "100", null, 0, "");}
        }
        public override object this[int fieldIndex]
        {
            get { 
                switch (fieldIndex){
                    case 51: return this.type; 
                    case 53: return this.title; 
                    case 55: return this.pageAudio; 
                    case 57: return this.optionDataArr; 
                    case 59: return this.explainAudio; 
                }
                // An unknown index yields boxed int 0, not null.
                return 0;
            }
            // Failures are logged and never rethrown, so a bad value leaves the field unchanged.
            set
            {
                CSUtils.WeProtoCore.WeField weField;
                try
                {
                    switch (fieldIndex){
                        // A non-numeric value makes Convert.ToInt32 throw. That is logged below,
                        // and type keeps its old value.
                        case 51: this.type= Convert.ToInt32(value); break; 
                        case 53: this.title= Convert.ToString(value); break; 
                        case 55: this.pageAudio= Convert.ToString(value); break; 
                        case 57: this.optionDataArr= CArray.CopyNewArr<optionData>(value); break; 
                        case 59: this.explainAudio= Convert.ToString(value); break; 
                    }
                }
                catch (Exception ex)
                {
                    StackTrace st = new StackTrace(true);
                    if (this.__fieldIndex_fieldDic.ContainsKey(fieldIndex))
                    {
                        weField = this.__fieldIndex_fieldDic[fieldIndex];
                        CSUtils.CLog.Ex(_tag2, string.Format("设置数据错误......field={0}.....value={1}", weField, value), ex, st);
                    }
                    else { CSUtils.CLog.Ex(_tag2, string.Format("设置数据错误......index={0}.....value={1}", fieldIndex, value), ex, st); }
                }
            }
        }
        /// <summary>
        /// Scalar fields return their current value. An unknown index gives 0.
        /// </summary>
        public override object GetNewFieldObj(int fieldIndex, int len1 = 0, int len2 = 0)
        {
            switch (fieldIndex){
                case 51: return this.type;
                case 53: return this.title;
                case 55: return this.pageAudio;
                // Returns a fresh array of len1 null elements rather than the current one. With
                // the default len1 of 0 it is empty.
                case 57: return new optionData[len1];
                case 59: return this.explainAudio;
            }
            return 0;
        }


    }//end class
}//end namespace
