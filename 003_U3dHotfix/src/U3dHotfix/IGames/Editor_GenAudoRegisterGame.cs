using System;
using System.Linq;
using System.Text;
using CSUtils;
using CSUtils.WeProtoCore;
using CSUtils.WeProtoCore.Editor;
using UnityEditor;
using System.Reflection;
using System.IO;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace U3dHotfix.IGames {
	public class Editor_GenAudoRegisterGame {
		const string tag = "Eidtor_UIBaseCode";
		const string usingHeadStr = @" 

//------------------------------------------------------------------
//-----------当前代码为自动生成.-----请勿修改-----------------------
//------------------------------------------------------------------ 

using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
//using System.IO;
using System.Text;
//using CSUtils.CS;
using CSUtils;
using CSUtils.WeProtoCore;

namespace AutoCode {
	public class RegisterGame_${name} {
		#if UNITY_EDITOR || UNITY_ANDROID ||UNITY_IOS
		${isIg}[UnityEngine.RuntimeInitializeOnLoadMethod(UnityEngine.RuntimeInitializeLoadType.BeforeSceneLoad)]
		#endif
		public static void RegisterUIType() {




";

		[UnityEditor.MenuItem("U3dCore/生成命令列表")]
		static void GenRegisterGameCode() {
			Assembly[] arr = U3dUtilsEditor.Editor_Assembly.S_AutoGetAssembly().Values.ToArray();
			GenCode(default(ECodeType), arr, null, null);
		}
		internal static Type interactBaseType = typeof(InteractGameBase);
		public static void GenCode(ECodeType type, Assembly[] assemblyArr, string[] initRegisterIgnoreArr, string[] ilRuntimeArr) {
			var cfg = new ABLoadCfg();
			cfg.LoadData();
			assemblyArr = U3dUtilsEditor.Editor_Assembly.LoadAssembly(cfg.hoxfix_dllNameArr);
			for (int i = 0, length = assemblyArr.Length; i < length; i++) {
				Assembly assembly = assemblyArr[i];
				 _GenRegister(assembly);
			}
		}


		static void _GenRegister(Assembly assembly) {
			string path, assemblyName,csAssemblyName;
			path = WeAssembly.GetAssemblySavePath(assembly, out assemblyName, out csAssemblyName);
			Type[] typeArr = assembly.GetTypes();
			StringBuilder strBuilder = new StringBuilder();
			string headStr = usingHeadStr.Replace("${name}", assemblyName);
			headStr = headStr.Replace("${isIg}", "//");
			strBuilder.Append(headStr);
			for (int i = 0; i < typeArr.Length; i++) {
				Type t = typeArr[i];
				if (!t.IsSubclassOf(interactBaseType))
					continue;
				string typeName = CBaseType.GetCSClassName(t);
				strBuilder.Append("\t\t\tU3dHotfix.IGames.LGameInfo.__Register( typeof(" + typeName + "),  delegate{ return new " + typeName + "(); });\r\n");
			}
			strBuilder.Append("\n\n\n\n\n");
			strBuilder.Append("\t\t}\r\n");
			strBuilder.Append("\t}\r\n");
			strBuilder.Append("}\r\n");
			var dirInfo = new DirectoryInfo(path);
			string savePath = dirInfo.FullName + "/AutoGenCode/RegisterGame_" + csAssemblyName + ".cs";

			CFile.WriteAllText(savePath, strBuilder.ToString());
		}
	}
}
