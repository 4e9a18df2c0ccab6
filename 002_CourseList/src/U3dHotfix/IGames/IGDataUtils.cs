/*
 * Shows the host's add-teacher popup when lesson-end data carries popup data, passing that data
 * and the callback to it in a new Lua table.
 */
using System;
using CSimpleJSON;
using CSUtils;
using UnityEngine;
using XLua;

namespace U3dHotfix.IGames
{
    /// <summary>
    /// 课节结束数据的处理
    /// </summary>
    public static class IGDataUtils
    {
        private const string _tag = "IGDataUtils";

        /// <summary>
        /// 课节结束数据带加老师弹窗(wx_teacher_popup_data)时，在 parent 上弹宿主(Lua)的 "TeacherHelpView"，
        /// 弹窗关闭时它调 callback(是否加了老师)；弹了返回 true，没有弹窗数据返回 false
        /// </summary>
        public static bool IsAddTeacher(JSONNode lessonEndData, RectTransform parent, Action<bool> callback)
        {
            JSONNode popupData = lessonEndData["wx_teacher_popup_data"];
            if (popupData == null)
            {
                return false;
            }
            CLog.i(_tag, "加老师弹窗......" + popupData.ToString());
            // The table is created in the shared Lua environment so the Lua view can read the
            // popup fields and call callback.
            LuaTable table = U3dSingleton<LuaManager>.Instance.GetLuaEnv().NewTable();
            XLuaUtils.AddData(table, popupData);
            table.Set<string, Action<bool>>("callback", callback);
            Singleton<PanelManager>.Instance.ShowPanel("TeacherHelpView", parent, table);
            return true;
        }
    }
}
