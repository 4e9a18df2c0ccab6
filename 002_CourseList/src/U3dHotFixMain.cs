/*
 * Entry point of the hot-fix code. Init registers the generated game, UI and proto types, logs
 * that startup finished, then schedules UI startup; any exception is caught and logged under the
 * class tag. After a 0.2-second delay, fullscreen is turned off, and the music-interact test
 * starts only when the config key exists.
 */
using System;
using CSUtils;
using U3dUtils;
using UnityEngine;

/// <summary>
/// 热修复工程的启动点
/// </summary>
public class U3dHotFixMain
{
    private const string _tag = "U3dHotFixMain";

    public int ii = 555;
    
    public static void Init()
    {
        try
        {
            AutoCode.RegisterGame_U3dFixMain.RegisterUIType();
            AutoCodeUI.RegisterUI_U3dFixMain.RegisterUIType();
            AutoCodeUI.RegisterUI_CMusicInteract.RegisterUIType();
            AutoCode.RegisterGame_CMusicInteract.RegisterUIType();
            AutoCodeWeProto.Register_CMusicInteract.RegisterWeProtoType();
            AutoCodeWeProto.Register_U3dFixCommon.RegisterWeProtoType();
            
            Debug.LogError("热更新代码....Start完成");
            // This runs only if every registration above succeeded; a throw from any of them skips
            // UI startup.
            Init_UI();
        }
        catch (Exception ex)
        {
            CLog.Ex(_tag, ex, null);
        }
    }

    /// <summary>
    /// 最好在UI打开之前，延时0.2f秒再开打开
    /// </summary>
    private static void Init_UI()
    {
        CDelay.Delay(0.2f, false, null).onCallback = delay =>
        {
            Screen.fullScreen = false; //Unity5.5版本获取可用分辨率不准确，必须将全屏模式设置为false才有用；
            if (AppConfig.HasKey("interactGame_testType"))
            {
                MusicInteract_test.Start();
            }
            else
            {
                
            }
        };
    }
}
