/*
 * Defines a UI window with no setup or open logic. It loads its prefab from the Test/UI_Test02
 * path and attaches it under the third UI layer.
 */
using System.Collections.Generic;
using AppDto;
using CSUtils;
using IMMusician;
using U3dUtils;
using UI00;
using Media;
using UnityEngine;
using UnityEngine.UI;

public class UI_Test02 : UI00.UIBase
{
    private const string tag = "UI_Test02";

    protected override void _Init()
    {
    }

    protected override void _Open(Dictionary<string, object> paraDic)
    {
    }

    protected override string _GetUIPrefabPath()
    {
        return "Test/UI_Test02";
    }

    protected override Transform _GetUIParent()
    {
        return uiLayer3_ui;
    }
}
