/*
 * A course-achievement popup that reads a lesson's JSON and an "isunlock" flag, then shows one of
 * three views: a newly-lit achievement, a not-lit prompt or an already-lit notice. For a new
 * achievement, the level badge pops in, and three seconds later the panel swaps to a song-unlock
 * view with rotating, pulsing cursor sprites and a count-up of the song total. Both the
 * achievement and song-unlock steps spawn a falling fragment effect 0.3 seconds after they start.
 * The not-lit view can request the unfinished-level data and hand it to another panel. Leaving
 * through the close or go-practice buttons cancels the named delays and destroys the spawned
 * fragments.
 */
using System;
using System.Collections.Generic;
using U3dUtils;
using UI00;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using BestHTTP;
using CSUtils;
using CSimpleJSON;
using CSDataModel;

using com.jaltavex.common;
using CSXLua;
using CSXLua.ET;
using CSXLua.Utils;
using CSAdapter;
using DG.Tweening;

namespace CourseList
{
	public class LightingCourseTipPanel : UIBase
	{
		private const string tag = "LightingCourseTipPanel";
		/// <summary>
		/// When set, these static values replace the default prefab path and the default parent
		/// layer for the next panel instance.
		/// </summary>
		public static string prefabPath;
		public static Transform parent;

		private GameObject effectObj;

		private Text describeText;
		private Text levelText;
		private RectTransform levelBgRt;

		private RectTransform achievementBgRt;
		private Button goPracticeBtn;
		private Text songNumText;
		private Text unlockSongNumText;

		private RectTransform apertureRt;
		private RectTransform songNumBgRt;
		private RectTransform unlockSongBgRt;

		private RectTransform cursorEffectRt;
		private RectTransform cursorEffectTipRt;

		private Button practiceBtn;
		private Button continueBtn;
		private Text notLitLevelText;
		private Text notLitDescribeText;
		private RectTransform notLitLevelBgRt;

		private Button continueLessonBtn;
		private Text litLevelText;
		private Text litDescribeText;
		private RectTransform litLevelBgRt;

		private Image levelImg;
		private Button closeBtn;
		private RectTransform specialEffectRt;
		private int cursorEffectRotationSpeed = 20;
		private int horizeontalLeftNum = -14;
		private int horizeontalSpacingNum = -110;
		/// <summary>
		/// Holds the template children found under specialEffect at init; CreatSpecialEffect clones
		/// from indices 0 to 4, so the prefab needs at least five of them.
		/// </summary>
		private List<GameObject> fragmentEffectList = new List<GameObject>();

		string course_id;
		int level;
		int songNum;
		/// <summary>
		/// Selects the view in _Open: 1 is newly lit, 0 is not lit and 2 is already lit; any other
		/// value leaves all four sections hidden.
		/// </summary>
		int isUnlock;
		bool isCursorRotate;
		private int effectCount = 0;
		/// <summary>
		/// Counts fade steps in the cursor pulse chain, and SetCursorEffectAlpha stops recursing
		/// when it reaches its limits.
		/// </summary>
		private int cursorEffectCount = 0;
		private JSONNode lessonData;
		private JSONNode songData;

		protected override string _GetUIPrefabPath()
		{
			if (prefabPath != null) { return prefabPath; }
			return "Prefabs/Course/LightingCourseTipPanel";
		}
		protected override Transform _GetUIParent()
		{
			if (parent != null) { return parent; }
			return UI00.UIBase.uiLayer3_ui;
		}
		protected override void _Close()
		{
			// Hides the blast effect so it is not still showing if the panel is reused.
			effectObj.gameObject.SetActive(false);
		}
		protected override void _Init()
		{
			InitParams();
			InitBtnEvent();
		}
		
		/// <summary>
		/// Looks up every control once by its path under the root; _Open and the animation steps
		/// use these fields, so a renamed prefab node makes the lookup fail here.
		/// </summary>
		private void InitParams()
		{
			achievementBgRt = m_rootRt.GetControl<RectTransform>("center/achievementBg"); ;
			unlockSongBgRt = m_rootRt.GetControl<RectTransform>("center/unlockSongBg"); ;
			notLitLevelBgRt = m_rootRt.GetControl<RectTransform>("center/notLitLevelBg"); ;
			litLevelBgRt = m_rootRt.GetControl<RectTransform>("center/LitLevelBg"); ;
			effectObj = m_rootRt.GetControl<RectTransform>("effect_blastBar").gameObject; ;
			levelBgRt = achievementBgRt.GetControl<RectTransform>("levelBg");
			describeText = achievementBgRt.GetControl<Text>("describeText");
			levelText = achievementBgRt.GetControl<Text>("levelBg/levelText");
			songNumBgRt = unlockSongBgRt.GetControl<RectTransform>("songNumBg");
			cursorEffectRt = unlockSongBgRt.GetControl<RectTransform>("cursorEffect");;
			cursorEffectTipRt = unlockSongBgRt.GetControl<RectTransform>("cursorEffectTip"); ;
			apertureRt = unlockSongBgRt.GetControl<RectTransform>("aperture"); ;
			songNumText = unlockSongBgRt.GetControl<Text>("songNumBg/songNumText"); ;
			unlockSongNumText = unlockSongBgRt.GetControl<Text>("unlockSongBg/unlockSongNum"); ;
			goPracticeBtn = unlockSongBgRt.GetControl<Button>("goPractice");
			continueBtn = notLitLevelBgRt.GetControl<Button>("continue");
			practiceBtn = notLitLevelBgRt.GetControl<Button>("practice");
			notLitLevelText = notLitLevelBgRt.GetControl<Text>("levelBg/levelText");
			notLitDescribeText = notLitLevelBgRt.GetControl<Text>("describeText");
			continueLessonBtn = litLevelBgRt.GetControl<Button>("continueLesson"); ;
			litLevelText = litLevelBgRt.GetControl<Text>("levelBg/levelText"); ;
			litDescribeText = litLevelBgRt.GetControl<Text>("describeText"); ;
			closeBtn = m_rootRt.GetControl<Button>("close");
			specialEffectRt = m_rootRt.GetControl<RectTransform>("specialEffect");
			for (int i = 0; i < specialEffectRt.childCount; i++)
			{
				fragmentEffectList.Add(specialEffectRt.GetChild(i).gameObject);
			}
		}
		private void InitBtnEvent()
		{
			// Closing first and then opening SongExtendPanel hands the same parsed lessonData on,
			// so the next panel gets this lesson's JSON.
			goPracticeBtn.onClick.AddListener(delegate ()
			{
				UIManage.Close(tag);
				UIManage.OpenObj("SongExtendPanel", "data", lessonData);
				SuspendEffect();
			});

			closeBtn.onClick.AddListener(delegate ()
			{
				UIManage.Close(tag);
				SuspendEffect();
				// Only the close button stops the playing audio; the other buttons leave any
				// lesson audio running.
				StopAudio();
			});
			continueBtn.onClick.AddListener(delegate ()
			{
				UIManage.Close(tag);
			});
			practiceBtn.onClick.AddListener(delegate ()
			{
				GetNotCompletePracticeData();
			});
			continueLessonBtn.onClick.AddListener(delegate ()
			{
				UIManage.Close(tag);
			});
		}

		protected override void _Update(float deltaTime)
		{
			if (isCursorRotate)
			{
				// Rotates both cursor sprites about Z at cursorEffectRotationSpeed degrees per
				// second, for example 60 degrees per second after UnlockSong.
				cursorEffectRt.transform.Rotate(Vector3.forward, Time.deltaTime * cursorEffectRotationSpeed);
				cursorEffectTipRt.transform.Rotate(Vector3.forward, Time.deltaTime * cursorEffectRotationSpeed);
			}
		}

		protected override void _Open(Dictionary<string, object> paraDic)
		{
			Debug.LogError("LightingCourseTipPanel...Open........");
			// The "data" entry is turned to text and parsed again, so it may arrive as a JSON
			// string or as an object whose ToString gives JSON.
			lessonData = JSON.Parse(paraDic.GetObj<object>("data").ToString());
			level = (int)lessonData["level"];
			course_id = (string)lessonData["course_id"];
			songNum = (int)lessonData["song_count"];
			// int.Parse throws if "isunlock" is missing or not numeric, so callers must always
			// pass it.
			isUnlock = int.Parse(paraDic.GetObj("isunlock").ToString());
			// All four sections are hidden first, so only the branch below decides what is
			// visible.
			achievementBgRt.gameObject.SetActive(false);
			unlockSongBgRt.gameObject.SetActive(false);
			notLitLevelBgRt.gameObject.SetActive(false);
			litLevelBgRt.gameObject.SetActive(false);
			if (isUnlock == 1)
			{
				effectObj.gameObject.SetActive(true);
				ShowTypePanel(1);
			}
			else if(isUnlock == 0)
			{//未点亮
				ShowNotLitPanel();
				PlayAudio((string)lessonData["level_unfinish_audio_url"]);
			}
			else if(isUnlock == 2)
			{//已点亮
				ShowLitPanel();
			}
		}
		private void ShowNotLitPanel()
		{//未点亮
			notLitLevelBgRt.gameObject.SetActive(true);
			notLitLevelText.text = level.ToString();
			notLitDescribeText.text = "完成未通过的练习 可点亮" + level.ToString() + "级成就，解锁更多歌曲";
		}
		private void ShowLitPanel()
		{//已点亮
			litLevelBgRt.gameObject.SetActive(true);
			litLevelText.text = level.ToString();
			litDescribeText.text = "完成练习，点亮" + level.ToString() + "级成就";
		}
		private void GetNotCompletePracticeData()
		{
			Dictionary<string, string> dic = new Dictionary<string, string>();
			dic["level"] = level.ToString();
			dic["course_id"] = course_id.ToString();
			// Sends level and course_id as parameters of a GET to the unfinished-level endpoint.
			string url = CommParameterAdapter.getAPIBaseUrlV4() + "lesson/unfinish_level/";
			APIRequest request = APIRequest.Create("");

			request.Send(HTTPMethods.Get, url, dic, delegate (APIRequest apiRequest, bool isSuccess, string responseText)
			{
				if (isSuccess)
				{
					var data = JSON.Parse(responseText);
					UIManage.Close(tag);
					// The panel closes before NotCompleteCoursePanel opens under the main scene's
					// UI root; on failure a tip shows and this panel stays open.
					UIManage.OpenObj("NotCompleteCoursePanel", "data", data, "parent", U3dNoSingleton<MainUIScene>.Instance.uiRoot.transform);
				}
				else
				{
					SystemTipsUI.TipsView("网络错误");
				}
			});
		}

		/// <summary>
		/// Type 1 shows the achievement and, through InitInterface's 3-second delay, calls itself
		/// again with type 2 for the song unlock; each call queues one fragment effect after 0.3
		/// seconds.
		/// </summary>
		private void ShowTypePanel(int type)
		{
			achievementBgRt.gameObject.SetActive(false);
			unlockSongBgRt.gameObject.SetActive(false);
			if (type == 1)
			{
				InitInterface();
				PlayAudio((string)lessonData["level_finish_audio_url"]);
			}
			else if (type == 2)
			{
				UnlockSong();
				PlayAudio((string)lessonData["song_audio_url"]);
			}
			// The delay is named "ShowEffect" so SuspendEffect can cancel a fragment that has not
			// spawned yet.
			CDelay.Wait(0.3f, "ShowEffect", true).onCallback = delegate (CDelay p)
			{
				CreatSpecialEffect();
			};
		}
		private void InitInterface()
		{
			achievementBgRt.gameObject.SetActive(true);
			levelBgRt.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
			// The badge grows from a tenth of its size to full size in half a second, with an
			// overshoot from Ease.OutBack.
			levelBgRt.transform.DOScale(Vector3.one, 0.5f).SetEase(Ease.OutBack);
			describeText.text = "恭喜达到" + level.ToString() + "级成就";
			levelText.text = level.ToString();
			// Named "ShowUnlockSong" so that closing the panel within these 3 seconds stops the
			// switch to the song view.
			CDelay.Wait(3.0f, "ShowUnlockSong", false).onCallback = delegate (CDelay p)
			{
				effectObj.gameObject.SetActive(false);
				ShowTypePanel(2);
			};
		}
		private void UnlockSong()
		{
			effectCount = 0;
			cursorEffectCount = 0;
			cursorEffectRotationSpeed = 60;
			unlockSongBgRt.gameObject.SetActive(true);
			// The aperture and cursor start hidden, and the cursor tip starts faint at 0.2 alpha,
			// before the delayed pulses bring the cursor in.
			apertureRt.gameObject.setAlphaAll(0);
			cursorEffectRt.gameObject.setAlpha(0);
			cursorEffectTipRt.gameObject.setAlpha(0.2f);
			isCursorRotate = true;
			
			songNumBgRt.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
			CDelay.Wait(0.2f, "showAperture", false).onCallback = delegate (CDelay p)
			{
				SetCursorEffectAlpha(0, 0.7f, 0.5f);
				CDelay.Wait(0.7f, "showAperture", false).onCallback = delegate (CDelay q)
				{
					cursorEffectCount = 0;
					SetCursorEffectAlpha(0, 0.7f, 0.5f);
				};
			};
			songNumBgRt.transform.DOScale(Vector3.one, 0.5f).SetEase(Ease.OutBack);
			CDelay.Wait(2.0f, "SetRotationSpeed", false).onCallback = delegate (CDelay p)
			{
				cursorEffectRotationSpeed = 60;
			};
			songNumText.text = "x" + songNum.ToString();
			unlockSongNumText.text = songNum.ToString();
			// Counts the label up from 0 to songNum over 0.5 seconds, flooring each step; with
			// songNum 12, a midway value of 6.4 shows "x6".
			DOTween.To(value =>
			{
				double valueNum = Math.Floor(value);
				unlockSongNumText.text = "x" + valueNum.ToString();
			}, 0, songNum, 0.5f);
		}
		/// <summary>
		/// Fades the aperture from startValue to endValue over 0.5 seconds; a value of 2.0 or more
		/// with effectCount 0 starts one reverse fade from 1 to 0, and otherwise turns rotation on.
		/// </summary>
		private void SetAlpha(int startValue, int endValue)
		{
			CDelay.FloatGradual_fixedTime(startValue, endValue, 0.5f, delegate (float pregross, float ratio)
			{
				apertureRt.gameObject.setAlphaAll(pregross);
				if (pregross >= 2.0f)
				{
					if (effectCount == 0)
					{
						effectCount++;
						SetAlpha(1, 0);
					}
					else
					{
						isCursorRotate = true;
					}
				}
				else if (pregross <= 0.0f)
				{
					if (effectCount >= 1)
					{
						isCursorRotate = true;
					}
				}
			});
		}
		/// <summary>
		/// Each call fades the cursor alpha and, at an end value, starts the next leg. Starting
		/// from count 0, the legs run 0→0.7, 0.7→0.2, 0.2→0.7 and 0.7→0.2, and the chain ends at
		/// 0.2 once the count reaches 3.
		/// </summary>
		private void SetCursorEffectAlpha(float startValue, float endValue, float time)
		{
			CDelay.FloatGradual_fixedTime(startValue, endValue, time, delegate (float pregross, float ratio)
			{
				cursorEffectRt.gameObject.setAlpha(pregross);
				if (pregross >= 0.7f)
				{
					if (cursorEffectCount <= 2)
					{
						cursorEffectCount++;
						SetCursorEffectAlpha(0.7f, 0.2f, 0.3f);
					}
				}
				else if (pregross <= 0.2f)
				{
					if (cursorEffectCount < 2)
					{
						cursorEffectCount++;
						SetCursorEffectAlpha(0.2f, 0.7f, 0.4f);
					}
				}
			});
		}
		private void SuspendEffect()
		{
			CDelay.RemoveDelay("ShowEffect");
			CDelay.RemoveDelay("ShowUnlockSong");
			isCursorRotate = false;
			// Children 0 to 4 are the templates in fragmentEffectList and are kept; only clones
			// added after them are destroyed, walking backward so the indices stay valid.
			for (int i = specialEffectRt.childCount - 1; i >= 5; i--)
			{
				GameObject.Destroy(specialEffectRt.GetChild(i).gameObject);
			}
		}
		private void CreatSpecialEffect()
		{
			// The int overload of Random.Range excludes the upper bound, so the index is 0 to 4
			// and the fall time is a whole 5 to 9 seconds.
			int index = UnityEngine.Random.Range(0, 5);

			float x = UnityEngine.Random.Range(-Screen.width / 2, Screen.width / 2);
			float time = UnityEngine.Random.Range(5, 10);
			float rotationAngle = UnityEngine.Random.Range(0, 180);

			var specialEffectObj = GameObject.Instantiate(fragmentEffectList[index]);
			specialEffectObj.setParent(specialEffectRt.gameObject);
			specialEffectObj.setPosition(x, 0);
			specialEffectObj.SetActive(true);
			specialEffectObj.setRotation(new Vector3(0, 0, rotationAngle));
			RectTransform specialEffectObjRt = specialEffectObj.GetComponent<RectTransform>();
			// The fragment drops to 400 units below the screen height, for example to -1480 on a
			// 1080-pixel-high screen, and is then hidden and its pool entry cleared by name.
			specialEffectObjRt.DOAnchorPosY(-Screen.height - 400, time, false).SetAutoKill().OnComplete(() =>
			{
				specialEffectObj.SetActive(false);
				ObjectPool.getInstance().clearPool(specialEffectObj.name);
			});
		}

		private void PlayAudio(string url)
		{
			// URLs that are missing from the JSON or empty are skipped, so a lesson without audio
			// plays nothing.
			if (url != null && !string.IsNullOrEmpty(url))
			{
				AudioManager.Instance.PlayUrl(url);
			}
		}
		private void StopAudio()
		{
			AudioManager.Instance.StopMp3();
		}

		public void GetSongExtendData(string url,System.Action action)
		{
			APIRequest request = APIRequest.Create("");
			// On success the parsed reply is stored in songData before the callback runs; on
			// failure the callback is not run and only a tip is shown.
			request.Send(HTTPMethods.Get, url, null, delegate (APIRequest apiRequest, bool isSuccess, string responseText)
			{
				if (isSuccess)
				{
					songData = JSON.Parse(responseText);
					action.Invoke();
				}
				else
				{
					SystemTipsUI.TipsView("网络错误");
				}
			});
		}

	}
}
