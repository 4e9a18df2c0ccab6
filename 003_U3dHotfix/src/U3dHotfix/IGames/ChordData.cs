/*
 * Holds one chord record: a name, two int arrays, a base fret and a scale value. These five fields
 * are exposed to the WeProto framework under indices 100 to 104 and by name. GetWeFieldDic builds
 * the type-wide AField descriptors once and the per-instance WeField wrappers, then fills the
 * inherited index and name dictionaries. InitData and GetTableShowData both call it first, so the
 * static descriptors exist before they are used. The indexer reads and writes fields by the same
 * indices and logs a failed conversion instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using CSUtils;
using CSUtils.WeProtoCore;
using StackTrace = System.Diagnostics.StackTrace;

namespace U3dHotfix.IGames
{
	/// <summary>
	/// 和弦数据,协议 自动生成脚本..可随意修改内容
	/// </summary>
	[Serializable, AWeProto()]
	public class ChordData : WeProto
	{
		private const string _tag = "ChordData";

		/// <summary>
		/// Type id and tag are static, so every ChordData instance reports the same values through
		/// m__typeId and m__typeTag.
		/// </summary>
		public static readonly CInt4 m__TypeId = CInt4.Get();
		public static readonly string m__TypeTag = "U3dHotfix.IGames.ChordData";

		/// <summary>
		/// 继承类型id
		/// </summary>
		public override CInt4 m__typeId
		{
			get { return m__TypeId; }
		}

		/// <summary>
		/// 类名file.class.title3
		/// </summary>
		public override string m__typeTag
		{
			get { return m__TypeTag; }
		}

		public override WeProto GetNewObj()
		{
			return new ChordData();
		}

		//自定义清除数据
		protected override void ClearData0()
		{
			InitData();
		}

		//初始化默认参数
		public void InitData()
		{
			name = "";
			fretArr = new int[0];
			fingerArr = new int[0];
			baseFret = 0;
			scale = 0;

			// This must run before the __defaultValue assignments below, because the static a_
			// descriptors stay null until GetWeFieldDic creates them on the first call for this
			// type.
			GetWeFieldDic();
			a_name.__defaultValue = name;
			a_fretArr.__defaultValue = fretArr;
			a_fingerArr.__defaultValue = fingerArr;
			a_baseFret.__defaultValue = baseFret;
			a_scale.__defaultValue = scale;
		}

		//获取子weproto
		public override Dictionary<WeProto, int> GetSubWeProtoObjDic(Dictionary<WeProto, int> dic = null)
		{
			// ChordData holds no nested WeProto objects, so the caller's dictionary, or a new
			// empty one, comes back with nothing added.
			if (dic == null)
			{
				dic = new Dictionary<WeProto, int>();
			}

			return dic;
		}

		//-------以下WeProto框架自动生成,可以重写--------
		private static ATitle4 _title4;

		/// <summary>
		/// 标题
		/// </summary>
		public override ATitle4 GetTitle4()
		{
			if (_title4 != null)
			{
				return _title4;
			}

			// The title is cached in a static field, so the first instance that asks supplies the
			// this reference and later instances reuse that title.
			_title4 = new ATitle4(this, -1, -1, -1, -1, "U3dHotfix.IGames.ChordData");
			return _title4;
		}

		private static AField a_name;
		private WeField o__name;
		private static AField a_fretArr;
		private WeField o__fretArr;
		private static AField a_fingerArr;
		private WeField o__fingerArr;
		private static AField a_baseFret;
		private WeField o__baseFret;
		private static AField a_scale;
		private WeField o__scale;

		/// <summary>
		/// 获取协议的字段列表
		/// </summary>
		public override Dictionary<int, WeField> GetWeFieldDic()
		{
			// Once this instance's dictionary is filled, later calls return it as it is; the name
			// dictionary is filled in the same pass.
			if (__fieldIndex_fieldDic.Count > 0)
			{
				return __fieldIndex_fieldDic;
			}

			// Descriptors are static and shared by all instances, and they are created only the
			// first time any instance reaches here.
			if (a_name == null)
			{
				a_name = new AField(100, "name", "和弦名", "", typeof (string), EBaseType.String, typeof (string), EBaseType.String, typeof (string), EBaseType.String);
				a_fretArr = new AField(101, "fretArr", "和弦频率", "", typeof (int[]), EBaseType.Int32Array, typeof (int), EBaseType.Int32, typeof (int), EBaseType.Int32);
				a_fingerArr = new AField(102, "fingerArr", "和弦指法", "", typeof (int[]), EBaseType.Int32Array, typeof (int), EBaseType.Int32, typeof (int), EBaseType.Int32);
				a_baseFret = new AField(103, "baseFret", "和弦基品", "", typeof (int), EBaseType.Int32, typeof (int), EBaseType.Int32, typeof (int), EBaseType.Int32);
				a_scale = new AField(104, "scale", "和弦基品", "", typeof (int), EBaseType.Int32, typeof (int), EBaseType.Int32, typeof (int), EBaseType.Int32);
			}

			if (o__name == null)
			{
				o__name = new WeField(this, a_name);
				o__fretArr = new WeField(this, a_fretArr);
				o__fingerArr = new WeField(this, a_fingerArr);
				o__baseFret = new WeField(this, a_baseFret);
				o__scale = new WeField(this, a_scale);
			}

			// These keys must match the ids in the AField attributes, the indexer and
			// GetNewFieldObj; for example, key 103 means baseFret in each of them.
			__fieldIndex_fieldDic[100] = o__name;
			__fieldIndex_fieldDic[101] = o__fretArr;
			__fieldIndex_fieldDic[102] = o__fingerArr;
			__fieldIndex_fieldDic[103] = o__baseFret;
			__fieldIndex_fieldDic[104] = o__scale;
			__fieldName_fieldDic["name"] = o__name;
			__fieldName_fieldDic["fretArr"] = o__fretArr;
			__fieldName_fieldDic["fingerArr"] = o__fingerArr;
			__fieldName_fieldDic["baseFret"] = o__baseFret;
			__fieldName_fieldDic["scale"] = o__scale;
			return __fieldIndex_fieldDic;
		}

		/// <summary>
		/// 获取协议的表格显示数据
		/// </summary>
		public override void GetTableShowData()
		{
			GetWeFieldDic();
			// Table display settings live on the shared descriptors, so they are attached only
			// once per type.
			if (a_name.tableShow == null)
			{
				a_name.tableShow = new ATableShow(a_name, EFieldShowType.ShowAndSetTrimData, "0", "100");
				a_fretArr.tableShow = new ATableShow(a_fretArr, EFieldShowType.ShowAndSetTrimData, "0", "100");
				a_fingerArr.tableShow = new ATableShow(a_fingerArr, EFieldShowType.ShowAndSetTrimData, "0", "100");
				a_baseFret.tableShow = new ATableShow(a_baseFret, EFieldShowType.ShowAndSetTrimData, "0", "100");
				a_scale.tableShow = new ATableShow(a_scale, EFieldShowType.ShowAndSetTrimData, "0", "100");
			}
		}

		#region Property

		/// <summary>
		/// 和弦名
		/// </summary>
		[AField(100, "和弦名", "", 10)]
		public string name;

		/// <summary>
		/// 和弦频率
		/// </summary>
		[AField(101, "和弦频率", "", 10)]
		public int[] fretArr;

		/// <summary>
		/// 和弦指法
		/// </summary>
		[AField(102, "和弦指法", "", 10)]
		public int[] fingerArr;

		/// <summary>
		/// 和弦基品
		/// </summary>
		[AField(103, "和弦基品", "", 10)]
		public int baseFret;

		[AField(104, "和弦基品", "", 10)]
		public int scale;

		#region
		/// <summary>
		/// 获取,设置属性
		/// </summary>
		public override object this[int fieldIndex]
		{
			get
			{
				switch (fieldIndex)
				{
					case 100: return name;
					case 101: return fretArr;
					case 102: return fingerArr;
					case 103: return baseFret;
					case 104: return scale;
				}

				// An index outside 100 to 104 gives a boxed int 0, not null and not an exception.
				return 0;
			}
			set
			{
				var isLogEx = false;
				// Only the conversions can throw, since an unknown index falls through the switch
				// and changes nothing. For example, setting index 103 to "abc" makes
				// Convert.ToInt32 throw FormatException, which is logged and swallowed, so
				// baseFret keeps its previous value.
				try
				{
					switch (fieldIndex)
					{
						case 100: name = Convert.ToString(value); break;
						case 101: fretArr = CArray.CopyNewArr<int>(value); break;
						case 102: fingerArr = CArray.CopyNewArr<int>(value); break;
						case 103: baseFret = Convert.ToInt32(value); break;
						case 104: scale = Convert.ToInt32(value); break;
					}
				}
				catch (Exception ex)
				{
					var stackTrace = new StackTrace(true);
					// The dictionary stays empty until GetWeFieldDic has run on this instance; in
					// that case the raw index is logged instead of the field.
					if (__fieldIndex_fieldDic.ContainsKey(fieldIndex))
					{
						var fi = __fieldIndex_fieldDic[fieldIndex];
						CLog.Ex(_tag, string.Format("设置数据错误......field={0}.....value={1}", fi, value), ex, stackTrace);
					}
					else
					{
						CLog.Ex(_tag, string.Format("设置数据错误......index={0}.....value={1}", fieldIndex, value), ex, stackTrace);
					}
				}
			}
		}

		/// <summary>
		/// 获取一个新对象(内部转换类型)
		/// </summary>
		public override object GetNewFieldObj(int fieldIndex, int len1 = 0, int len2 = 0)
		{
			switch (fieldIndex)
			{
				case 100: return name;
				// Array fields get a new int array of length len1, so len1 = 6 gives six zeros;
				// scalar fields return their current value.
				case 101: return new int[len1];
				case 102: return new int[len1];
				case 103: return baseFret;
				case 104: return scale;
			}

			return 0;
		}

		#endregion

		#endregion
	}
}
