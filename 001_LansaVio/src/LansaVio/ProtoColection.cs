/*
 * Defines two protocol message types that expose their data fields through a shared, index-keyed
 * reflection layer. Dto_ProtoArr carries a batch of byte payloads, and Req_heartbeat carries one
 * int. Both keep one static set of AField descriptors per class, built on the first GetWeFieldDic
 * call. Each object wraps those descriptors in its own WeField objects and stores them in index
 * and name dictionaries. The indexer, GetNewFieldObj and GetTableShowData all rely on
 * GetWeFieldDic having run first. In Dto_ProtoArr, payloads are gathered in a list, and
 * SerializeData and DeSerializationData move them to and from the registered array field.
 */
using System;
using System.Collections.Generic;

using CSUtils;
using CSUtils.WeProtoCore;
using System.Net;


namespace LansaVio {
	//---------------------------------------------
	//--Dto_ProtoArr
	//---------------------------------------------
    [System.Serializable]
	[ATitle4(0, 0, 1, 0, "Dto_FrameData.帧数据")]
	public class Dto_ProtoArr : IIProtocol {
		private const string _tag = "Dto_ProtoArr";
		
		/// <summary>
		/// Same four numbers as the ATitle4 attribute and GetTitle4; m__typeId hands this one
		/// static value to every instance.
		/// </summary>
		public static readonly CInt4 m__TypeId = CInt4.Get(0, 0, 1, 0);
    	public static readonly string m__TypeTag = "Dto_FrameData.帧数据";

    	public override CInt4 m__typeId { get { return m__TypeId; } }
    	public override string m__typeTag { get { return m__TypeTag; } }

        /// <summary>
        /// Working list only: it has no AField index, so the field tables and indexer never see it;
        /// only dtoBytesArr (index 8) is exposed, and it is filled from this list by SerializeData.
        /// </summary>
        public List<byte[]> dtoBytesList = new List<byte[]>();
		
		 public override WeProto GetNewObj() {
            return new Dto_ProtoArr ();
        }
        protected override void ClearData0()
        {
            InitData();
        }
        
        /// <summary>
        /// Resets the fields and records the reset values as __defaultValue on the static
        /// descriptors, so every instance writes the same defaults into the shared AField objects.
        /// </summary>
        public void InitData(){ 
				frameIndex = (uint)0;
				dtoBytesArr = new byte[0][];
        	ee_connectType = (byte)0;
        	playerClient = (IPlayerClient)null;
        	udpAddress = (IPEndPoint)null;
			
            // Must come before the __defaultValue writes: on a first InitData the a_ descriptors
            // are still null until this call creates them.
            GetWeFieldDic();
			a_frameIndex.__defaultValue = frameIndex;
			a_dtoBytesArr.__defaultValue = dtoBytesArr;
			a_ee_connectType.__defaultValue = ee_connectType;
			a_playerClient.__defaultValue = playerClient;
			a_udpAddress.__defaultValue = udpAddress;
        }
        private static ATitle4 _title4 ;
        /// <summary>
        /// This type holds no nested protocol objects, so the caller's dictionary comes back
        /// unchanged, or a new empty one when null is passed.
        /// </summary>
        public override Dictionary<WeProto, int> GetSubWeProtoObjDic(Dictionary<WeProto, int> dic = null)
        {
            if ( dic == null )
            {
                dic = new Dictionary<WeProto, int>();
            }
            return dic;
        }
		public override ATitle4 GetTitle4()
		{
			// _title4 is static, so it is built once per class and keeps the instance that first
			// called this as its owner.
			if ( _title4 != null ) { return _title4; }
			_title4 = new ATitle4 (this, 0, 0, 1, 0, "Dto_FrameData.帧数据", null, null, "");
			return _title4;
		}

		/// <summary>
		/// a_ descriptors are static and shared by all instances; o__ wrappers are per instance
		/// because WeField is built with this.
		/// </summary>
		private static AField a_frameIndex;
	    private WeField o__frameIndex;
	[AField( 7, "", "", 10)]
		public uint frameIndex;
		private static AField a_dtoBytesArr;
	    private WeField o__dtoBytesArr;
	[AField( 8, "", "", 10)]
		public byte[][] dtoBytesArr;
		private static AField a_ee_connectType;
	    private WeField o__ee_connectType;
		private static AField a_playerClient;
	    private WeField o__playerClient;
		private static AField a_udpAddress;
	    private WeField o__udpAddress;
		
        public override Dictionary<int, WeField> GetWeFieldDic()
		{
            // Once filled, the dictionaries are not rebuilt, so the first call fills both the
            // index and the name map for this object.
            if (__fieldIndex_fieldDic.Count > 0) { return __fieldIndex_fieldDic; }
            //--初始化 a_fieldString
			if (a_frameIndex == null ) {
				// a_frameIndex acts as the guard for all five descriptors because they are
				// assigned together; the indexes 7, 8, 566, 567 and 568 are the keys the indexer
				// and GetNewFieldObj switch on.
				a_frameIndex = new AField( 7, "frameIndex", "", "", typeof(uint), EBaseType.U4, typeof(uint), EBaseType.U4, typeof(uint), EBaseType.U4, EFieldWeType.Field );//2
				a_dtoBytesArr = new AField( 8, "dtoBytesArr", "", "", typeof(byte[][]), EBaseType.VL, typeof(byte), EBaseType.V2, typeof(byte), EBaseType.V2, EFieldWeType.Field );//2
				a_ee_connectType = new AField( 566, "ee_connectType", "", "", typeof(byte), EBaseType.V2, typeof(byte), EBaseType.V2, typeof(byte), EBaseType.V2, EFieldWeType.Field );//2
				a_playerClient = new AField( 567, "playerClient", "游戏玩家对线", "", typeof(IPlayerClient), EBaseType.O, typeof(IPlayerClient), EBaseType.O, typeof(IPlayerClient), EBaseType.O, EFieldWeType.Interface );//10
				a_udpAddress = new AField( 568, "udpAddress", "", "", typeof(IPEndPoint), EBaseType.O, typeof(IPEndPoint), EBaseType.O, typeof(IPEndPoint), EBaseType.O, EFieldWeType.Field );//2

			}
			
			//--初始化fieldString_field
			if (o__frameIndex == null) {
				o__frameIndex = new WeField(this, a_frameIndex );
				o__dtoBytesArr = new WeField(this, a_dtoBytesArr );
				o__ee_connectType = new WeField(this, a_ee_connectType );
				o__playerClient = new WeField(this, a_playerClient );
				o__udpAddress = new WeField(this, a_udpAddress );

			}
			
            //--加入
            __fieldIndex_fieldDic[7] = (o__frameIndex);
            __fieldIndex_fieldDic[8] = (o__dtoBytesArr);
            __fieldIndex_fieldDic[566] = (o__ee_connectType);
            __fieldIndex_fieldDic[567] = (o__playerClient);
            __fieldIndex_fieldDic[568] = (o__udpAddress);
			
			// The name map points to the same WeField objects as the index map, so a lookup by
			// either key reaches the same wrapper.
			__fieldName_fieldDic["frameIndex"] = (o__frameIndex);
			__fieldName_fieldDic["dtoBytesArr"] = (o__dtoBytesArr);
			__fieldName_fieldDic["ee_connectType"] = (o__ee_connectType);
			__fieldName_fieldDic["playerClient"] = (o__playerClient);
			__fieldName_fieldDic["udpAddress"] = (o__udpAddress);

            return __fieldIndex_fieldDic;
		}
		/// <summary>
		/// Makes sure the descriptors exist, then attaches an ATableShow to each one only once per
		/// class, using a_frameIndex.tableShow as the guard.
		/// </summary>
		public override void GetTableShowData(){
			GetWeFieldDic();
			if ( a_frameIndex.tableShow == null) { 
				a_frameIndex.tableShow = new ATableShow(a_frameIndex);
				a_dtoBytesArr.tableShow = new ATableShow(a_dtoBytesArr);
				a_ee_connectType.tableShow = new ATableShow(a_ee_connectType);
				a_playerClient.tableShow = new ATableShow(a_playerClient);
				a_udpAddress.tableShow = new ATableShow(a_udpAddress);

			}
		}
		
		//--------set/get-------------------
		public override object this[int fieldIndex] {
			// An unregistered index returns a boxed int 0 rather than null, which a caller cannot
			// tell apart from a real zero value.
			get {
                switch (fieldIndex) {
				case  7: return frameIndex;
				case  8: return dtoBytesArr;
				case  566: return ee_connectType;
				case  567: return playerClient;
				case  568: return udpAddress;

                    default: return 0;
                }
			}
			// An index outside the switch is ignored silently; conversion failures are caught and
			// logged, and the field keeps its old value. For example, setting 566 to 300 makes
			// Convert.ToByte throw OverflowException, so ee_connectType stays unchanged.
			set {
				try {
					switch (fieldIndex) {
					case  7: this.frameIndex = Convert.ToUInt32( value ); break;
					// The array value goes through CArray.CopyNewArrArr<byte> instead of a direct
					// cast.
					case  8: this.dtoBytesArr = CArray.CopyNewArrArr<byte>( value ); break;
					case  566: this.ee_connectType = Convert.ToByte( value ); break;
					case  567: this.playerClient = (IPlayerClient)value; break;
					case  568: this.udpAddress = (IPEndPoint)value; break;

				}
					} catch (Exception e) {
					var st = new System.Diagnostics.StackTrace(true);
					// The message names the WeField when the index map already holds it, and falls
					// back to the raw index otherwise, for example before GetWeFieldDic has run.
					if (__fieldIndex_fieldDic.ContainsKey(fieldIndex)) {
						var field = __fieldIndex_fieldDic[fieldIndex];
					CLog.Ex(_tag, string.Format("设置数据错误......field={0}.....value={1}", field, value), e, st);
					} else {
						CLog.Ex(_tag, string.Format("设置数据错误......index={0}.....value={1}", fieldIndex, value), e, st);

					}
				}
			}
		}
		
		/// <summary>
		/// Only index 8 allocates anything: len1 = 3 yields an outer array of three null rows, and
		/// len2 is unused. Other indexes return the current value, and unknown ones return 0.
		/// </summary>
		public override object GetNewFieldObj(int fieldIndex, int len1 = 0, int len2 = 0) {
            switch (fieldIndex) {
			case  7: return frameIndex;
			case  8: return new byte[len1][];
			case  566: return ee_connectType;
			case  567: return playerClient;
			case  568: return udpAddress;

                default: return 0;
            }
        }

        public override bool ee_isShowLog => false;

        /// <summary>
        /// Appends to the list only; dtoBytesArr stays stale until SerializeData runs.
        /// </summary>
        public void AddRange(params byte[][] _bytes) {
            this.dtoBytesList.AddRange(_bytes);
        }

        /// <summary>
        /// The base class is cleared first, then the list, so a reused object carries no earlier
        /// payloads.
        /// </summary>
        protected override void ClearData() {
            base.ClearData();
            this.dtoBytesList.Clear();
        }

        /// <summary>
        /// A null list becomes an empty array, so dtoBytesArr is never null afterwards; a list
        /// holding two byte arrays gives an array of length 2 referring to the same inner arrays.
        /// </summary>
        public override void SerializeData() {
            if (this.dtoBytesList != null) {
                this.dtoBytesArr = this.dtoBytesList.ToArray();
            } else {
                this.dtoBytesArr = new byte[0][];
            }
        }

        /// <summary>
        /// A null array leaves the current list untouched instead of clearing it.
        /// </summary>
        public override void DeSerializationData() {
            if (this.dtoBytesArr != null) {
                this.dtoBytesList = new List<byte[]>(this.dtoBytesArr);
            }
        }
	}



	//---------------------------------------------
	//--Req_heartbeat
	//---------------------------------------------
    [System.Serializable]
	[ATitle4(0, 0, 1, 1, "心跳Req")]
	public class Req_heartbeat : IIProtocol {
		private const string _tag = "Req_heartbeat";
		
		/// <summary>
		/// Same registration pattern as Dto_ProtoArr: one data field, o_systemTime at index 11,
		/// plus the 566 to 568 trio.
		/// </summary>
		public static readonly CInt4 m__TypeId = CInt4.Get(0, 0, 1, 1);
    	public static readonly string m__TypeTag = "心跳Req";

    	public override CInt4 m__typeId { get { return m__TypeId; } }
    	public override string m__typeTag { get { return m__TypeTag; } }

        
		
		 public override WeProto GetNewObj() {
            return new Req_heartbeat ();
        }
        protected override void ClearData0()
        {
            InitData();
        }
        
        /// <summary>
        /// As in Dto_ProtoArr, GetWeFieldDic is called before the defaults are stored, because the
        /// static descriptors may still be null.
        /// </summary>
        public void InitData(){ 
				o_systemTime = (int)0;
        	ee_connectType = (byte)0;
        	playerClient = (IPlayerClient)null;
        	udpAddress = (IPEndPoint)null;
			
            GetWeFieldDic();
			a_o_systemTime.__defaultValue = o_systemTime;
			a_ee_connectType.__defaultValue = ee_connectType;
			a_playerClient.__defaultValue = playerClient;
			a_udpAddress.__defaultValue = udpAddress;
        }
        private static ATitle4 _title4 ;
        public override Dictionary<WeProto, int> GetSubWeProtoObjDic(Dictionary<WeProto, int> dic = null)
        {
            if ( dic == null )
            {
                dic = new Dictionary<WeProto, int>();
            }
            return dic;
        }
		public override ATitle4 GetTitle4()
		{
			if ( _title4 != null ) { return _title4; }
			_title4 = new ATitle4 (this, 0, 0, 1, 1, "心跳Req", null, null, "");
			return _title4;
		}

		private static AField a_o_systemTime;
	    private WeField o__o_systemTime;
	[AField( 11, "系统时间", "", 10)]
		public int o_systemTime;
		private static AField a_ee_connectType;
	    private WeField o__ee_connectType;
		private static AField a_playerClient;
	    private WeField o__playerClient;
		private static AField a_udpAddress;
	    private WeField o__udpAddress;
		
        public override Dictionary<int, WeField> GetWeFieldDic()
		{
            // Early return once this instance's maps are filled.
            if (__fieldIndex_fieldDic.Count > 0) { return __fieldIndex_fieldDic; }
            //--初始化 a_fieldString
			if (a_o_systemTime == null ) {
				// a_o_systemTime guards creation of all four static descriptors.
				a_o_systemTime = new AField( 11, "o_systemTime", "系统时间", "", typeof(int), EBaseType.I4, typeof(int), EBaseType.I4, typeof(int), EBaseType.I4, EFieldWeType.Field );//2
				a_ee_connectType = new AField( 566, "ee_connectType", "", "", typeof(byte), EBaseType.V2, typeof(byte), EBaseType.V2, typeof(byte), EBaseType.V2, EFieldWeType.Field );//2
				a_playerClient = new AField( 567, "playerClient", "游戏玩家对线", "", typeof(IPlayerClient), EBaseType.O, typeof(IPlayerClient), EBaseType.O, typeof(IPlayerClient), EBaseType.O, EFieldWeType.Interface );//10
				a_udpAddress = new AField( 568, "udpAddress", "", "", typeof(IPEndPoint), EBaseType.O, typeof(IPEndPoint), EBaseType.O, typeof(IPEndPoint), EBaseType.O, EFieldWeType.Field );//2

			}
			
			//--初始化fieldString_field
			if (o__o_systemTime == null) {
				o__o_systemTime = new WeField(this, a_o_systemTime );
				o__ee_connectType = new WeField(this, a_ee_connectType );
				o__playerClient = new WeField(this, a_playerClient );
				o__udpAddress = new WeField(this, a_udpAddress );

			}
			
            //--加入
            __fieldIndex_fieldDic[11] = (o__o_systemTime);
            __fieldIndex_fieldDic[566] = (o__ee_connectType);
            __fieldIndex_fieldDic[567] = (o__playerClient);
            __fieldIndex_fieldDic[568] = (o__udpAddress);
			
			__fieldName_fieldDic["o_systemTime"] = (o__o_systemTime);
			__fieldName_fieldDic["ee_connectType"] = (o__ee_connectType);
			__fieldName_fieldDic["playerClient"] = (o__playerClient);
			__fieldName_fieldDic["udpAddress"] = (o__udpAddress);

            return __fieldIndex_fieldDic;
		}
		public override void GetTableShowData(){
			GetWeFieldDic();
			if ( a_o_systemTime.tableShow == null) { 
				a_o_systemTime.tableShow = new ATableShow(a_o_systemTime);
				a_ee_connectType.tableShow = new ATableShow(a_ee_connectType);
				a_playerClient.tableShow = new ATableShow(a_playerClient);
				a_udpAddress.tableShow = new ATableShow(a_udpAddress);

			}
		}
		
		//--------set/get-------------------
		public override object this[int fieldIndex] {
			get {
                // Unknown indexes return boxed 0.
                switch (fieldIndex) {
				case  11: return o_systemTime;
				case  566: return ee_connectType;
				case  567: return playerClient;
				case  568: return udpAddress;

                    default: return 0;
                }
			}
			set {
				try {
					switch (fieldIndex) {
					// A value outside int range, such as a long of 3000000000, makes
					// Convert.ToInt32 throw, which the catch below logs.
					case  11: this.o_systemTime = Convert.ToInt32( value ); break;
					case  566: this.ee_connectType = Convert.ToByte( value ); break;
					case  567: this.playerClient = (IPlayerClient)value; break;
					case  568: this.udpAddress = (IPEndPoint)value; break;

				}
					} catch (Exception e) {
					var st = new System.Diagnostics.StackTrace(true);
					if (__fieldIndex_fieldDic.ContainsKey(fieldIndex)) {
						var field = __fieldIndex_fieldDic[fieldIndex];
					CLog.Ex(_tag, string.Format("设置数据错误......field={0}.....value={1}", field, value), e, st);
					} else {
						CLog.Ex(_tag, string.Format("设置数据错误......index={0}.....value={1}", fieldIndex, value), e, st);

					}
				}
			}
		}
		
		/// <summary>
		/// No array fields here, so every known index returns the current value and len1 and len2
		/// are unused.
		/// </summary>
		public override object GetNewFieldObj(int fieldIndex, int len1 = 0, int len2 = 0) {
            switch (fieldIndex) {
			case  11: return o_systemTime;
			case  566: return ee_connectType;
			case  567: return playerClient;
			case  568: return udpAddress;

                default: return 0;
            }
        }

        public override bool ee_isShowLog => false;

	}

}
