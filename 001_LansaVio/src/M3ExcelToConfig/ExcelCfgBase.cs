/*
 * Abstract base for Excel-backed config objects, extending PartCfg. Every loading and lookup
 * member here is an empty stub: the LoadData overloads do nothing, and GetConfig and GetDictionary
 * return null.
 */
using CSUtils;
using System.Collections.Generic;
using U3dGame;

namespace M3ExcelToConfig
{
	/// <summary>
	/// Excel的对象基类
	/// </summary>
	public abstract class ExcelCfgBase : PartCfg {
		public static readonly string m_TypeTag = "ObjData.CfgBase";
		public static ExcelCfgBase[] array;

		/// <summary>
		/// Get-only auto property with no assignment here, so it reads null unless a subclass
		/// overrides it.
		/// </summary>
		public override string m__typeTag { get; }

		public virtual void LoadData(string ss, bool isAddData = false) {
		}
		public virtual void LoadData(string[] sss, bool isAddData = false) {
		}

		public static ExcelCfgBase GetConfig(int id) {
			return null;
		}
		public static ExcelCfgBase GetConfig(CInt4 onlyPath) {
			return null;
		}

		public override void InitCfgData() { }
		public static void ResetTempData() {
		}

		public static Dictionary<int, T> GetDictionary<T>() where T : ExcelCfgBase {
			return null;
		}
	}
}
