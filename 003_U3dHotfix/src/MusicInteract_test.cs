/*
 * Test entry point that reads a game type from config, downloads that type's JSON test data and
 * launches the interactive game with it. Types without a case open a fixed IV player data file
 * instead. When the game ends, audio processing is freed and a dialog offers a restart, which
 * calls Start again.
 */
using System.Collections.Generic;
using ILComm;
using U3dHotfix.IGames;
using UnityEngine;
using U3dUtils;
using CSimpleJSON;

/// <summary>
/// 交互游戏的测试类
/// </summary>
public class MusicInteract_test
{
	public static void Start()
	{
		// A type that matches none of the cases takes the default branch.
		int testType = AppConfig.GetInt("interactGame_testType", 0, false);

		string jsonUrl = "";
		switch (testType)
		{
			case GSimple1003_VideoPlay.typeId_1003:
				jsonUrl = "Games/test_1003.json";
				break;
			case GWait1004_TunerGame.typeId_1004:
				jsonUrl = "Games/test_1004.json";
				break;
			case 1008:
				jsonUrl = "Games/test_1008.json";
				break;
			case 1013:
				jsonUrl = "Games/test_1013.json";
				break;
			case 1014:
				jsonUrl = "Games/test_1014.json";
				break;
			case 1020:
				jsonUrl = "Games/test_1020.json";
				break;
			default:
				string file = "IGPlayer/IVPlayer_gameData1.json";
				IGPlayer.OpenIVPlayer(file, null);
				return;
		}

		HttpReqDev.ReqCourseUrl(jsonUrl, (isSuccess, jsonNode) =>
		{
			if (isSuccess)
			{
				// Audio processing starts only after the data loads and is freed in the finish
				// callback, so each run that succeeds pairs one init with one free.
				AudioLib.initAudioProcess();
                var d = new Dictionary<string, object>();
                d["sub_typeId"] = testType;
                d["initEnd_subIGIsPlay"] = true;
                d["parentBtnIsCanClick"] = true;
                GSimple1002_InteractGamePlayer.CreateIGame(d, null, jsonNode, null, (data) =>
				{
					AudioLib.freeAudioProcess();
					SystemTipsUI.TipsView("游戏结束", "重新开始", () =>
					{
						// A restart reads the config again and downloads the data again.
						Start();
					});
				}, "");
			}
			else
			{
                SystemTipsUI.TipsView("课程数据下载失败", null);
			}
		});
	}
}
