/*
 * Score panel whose code only picks its prefab and parent and logs when opened; the static
 * prefabPath and parent override the defaults when they are set.
 */
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

using DG.Tweening;

using XLua;

using U3dUtils;
using U3dHotfix.IGames;

namespace UI02
{
	//平台成绩单
	public class ScorePanel : UI00.UIBase
	{
		private const string tag= "ScorePanel";
		
		public static string prefabPath;
		public static Transform parent;

		protected override string _GetUIPrefabPath ()
		{
			// A null prefabPath falls back to the HomePage score prefab.
			if (prefabPath == null) return "Prefabs/HomePage/ScorePanel";
			return prefabPath;
		}
		protected override Transform _GetUIParent ()
		{
			if(parent != null) return parent;
			return uiLayer3_ui;
		}
		
		protected override void _Init ()
		{
		
		}
		//正常入参方式
		protected override void _Open (Dictionary<string, object> paraDic)
		{
			Debug.LogError("ScorePanel...Open........");
		}
	}
}
