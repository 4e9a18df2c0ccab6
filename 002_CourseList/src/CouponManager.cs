/*
 * Copies the coupon dictionary into a new Lua table from the LuaManager environment and opens the
 * Lua CouponDialogs window with it through PanelManager.
 */
using System;
using System.Collections.Generic;
using CSUtils;
using XLua;

/// <summary>
/// 优惠券弹窗：体验课上完后，把课节结束时服务器给的优惠券交给宿主(Lua)的 "CouponDialogs" 弹窗，
/// 弹窗关闭时它调 callback
/// </summary>
public class CouponManager : Singleton<CouponManager>
{
    private const string _tag = "CouponManager";

    /// <summary>
    /// dic：showType、couponTable(优惠券 json 文本)、fromOtherScene、payPath(付费页来源)、callback(Action，弹窗关闭后)
    /// </summary>
    public void SetExperienceClassBackCall(Dictionary<string, object> dic)
    {
        CLog.i(_tag, "SetExperienceClassBackCall......" + dic.GetStr("payPath"));
        LuaTable table = U3dSingleton<LuaManager>.Instance.GetLuaEnv().NewTable();
        table.Set<string, string>("showType", dic.GetStr("showType"));
        // The key is renamed here: couponTable from the dictionary becomes jsonDataStr in the Lua
        // table, while the other keys keep their names.
        table.Set<string, string>("jsonDataStr", dic.GetStr("couponTable"));
        table.Set<string, string>("fromOtherScene", dic.GetStr("fromOtherScene"));
        table.Set<string, string>("payPath", dic.GetStr("payPath"));
        table.Set<string, Action>("callback", dic.GetObj<Action>("callback"));
        Singleton<PanelManager>.Instance.PopupWindowStack("CouponDialogs", null, table);
    }
}
