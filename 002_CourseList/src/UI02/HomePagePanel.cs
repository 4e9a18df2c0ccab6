/*
 * Connects a UI panel to a Lua table of the same name in the shared Lua environment, so the
 * panel's behaviour is defined in Lua. _Init must run before the other overrides, because it looks
 * up that table, caches its hook functions and gives the table the panel root. _Open then runs the
 * lifecycle hooks, _Update forwards ticks to Lua, and _Close calls OnDestroy.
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
	//主页测试界面
	public class HomePagePanel : UI00.UIBase
	{
		private const string tag= "HomePagePanel";
		
		private LuaEnv luaEnv ;
		private LuaTable luaTable ;
		
		private LuaFunction luaAwake ;
		private LuaFunction luaEnable ;
		private LuaFunction luaUpdate ;
		private LuaFunction luaStart ;
		private LuaFunction luaOnDestroy ;
		
		public delegate void luaDelegateOnShow(LuaTable table);
		
		private luaDelegateOnShow luaOnShow ;
		
		
		
		protected override string _GetUIPrefabPath ()
		{
			return "Prefabs/Panels/HomePagePanel";
		}
		protected override Transform _GetUIParent ()
		{
			return uiLayer3_ui;
		}
		
		protected override void _Init ()
		{
			luaEnv = U3dSingleton<LuaManager>.Instance.luaenv;
			
			
			// The global looked up is the tag constant, so the Lua script must define a global
			// table named HomePagePanel.
			luaTable = luaEnv.Global.Get<LuaTable> (tag);
			
			luaAwake = luaTable.Get<LuaFunction> ("Awake");
			luaEnable = luaTable.Get<LuaFunction> ("OnEnable");
			luaStart = luaTable.Get<LuaFunction> ("Start");
			luaUpdate = luaTable.Get<LuaFunction> ("Update");
			luaOnDestroy = luaTable.Get<LuaFunction> ("OnDestroy");
			// OnShow is bound as a delegate that takes one table, unlike the other hooks, which
			// are called with no arguments.
			luaOnShow = luaTable.Get<luaDelegateOnShow>("OnShow");
			
			luaTable.Set<string,GameObject>("gameObject", this.m_rootRt.gameObject);

		}
		
		protected override void _Open (Dictionary<string, object> openParaDic)
		{
			// Open parameters are copied key by key into a fresh Lua table; a null dictionary
			// gives an empty table.
			LuaTable luaParam = luaEnv.NewTable ();
			
			if (openParaDic != null) {
				foreach (var item in openParaDic) {
					luaParam.Set<string, object> (item.Key, item.Value);
				}
			}
			
			// Hooks run in the order Awake, OnEnable, OnShow, Start on every open, and any hook
			// the script leaves undefined is skipped.
			if (luaAwake != null) {
				luaAwake.Call ();
			}
			
			if (luaEnable != null) {
				luaEnable.Call ();
			}
			
			if (luaOnShow != null) {
				luaOnShow (luaParam);
			}
			
			if (luaStart != null) {
				luaStart.Call ();
			}
		}
		
		protected override void _Close ()
		{
			if (luaOnDestroy != null) {
				luaOnDestroy.Call ();
			}
		}
		
		protected override void _Update (float deltaTime)
		{
			if (luaUpdate != null) {
				luaUpdate.Call ();
			}
		}
		
	}
	
}
