/*
 * Builds a hidden debug panel for the rhythm game. A row of buttons picks recognizeType, a slider
 * and an input field set the variable play speed, and a button toggles the metronome flag in the
 * shared init data. Init must run before InitSetData or BranchSetIsShow because it looks up every
 * control by child path under the given panel. The panel and its toggle button are moved up the
 * hierarchy and shown only when AppConfig.isShowTestUI is set.
 */
using System;
using U3dUtils;
using UnityEngine;
using UnityEngine.UI;

namespace U3dHotfix.IGames.GRhythm1014
{
    public class TestView
    {
		private GRhythm1014_RhythmPlaySing emplayer;
		private Button[] m_testBtnArr;
		private RectTransform m_testView;
		private RectTransform m_audioFlow;
		private Slider m_speedSlider;
		private Button m_testBtn;
		private Button m_clearBtn;
		private Button m_metronomeBtn;
		private Text m_metronomeBtnText;
		private Text m_speedSliderText;
		private InputField m_speedInputField;
		private int lastRecognizeType = -1;
		internal int recognizeType = 1;//基础播放
		public void Init(GRhythm1014_RhythmPlaySing emplayer, RectTransform testView, Button _testBtn)
		{
			this.emplayer = emplayer;
			this.m_testView = testView;
			this.m_testBtn = _testBtn;
			this.m_audioFlow = U3dUtils.UITools.GetControl<RectTransform>(m_testView, "audioFlow");
			this.m_clearBtn = U3dUtils.UITools.GetControl<Button>(m_testView, "m_clearBtn");
			this.m_speedSlider = U3dUtils.UITools.GetControl<Slider>(m_testView, "m_speedSlider");
			this.m_metronomeBtn = U3dUtils.UITools.GetControl<Button>(m_testView, "m_metronomeBtn");
			this.m_speedInputField = U3dUtils.UITools.GetControl<InputField>(m_testView, "m_speedInputField");
			this.m_metronomeBtnText = U3dUtils.UITools.GetControl<Text>(m_metronomeBtn.transform.GetChild(0));
			this.m_speedSliderText = U3dUtils.UITools.GetControl<Text>(m_testView, "m_speedSlider/m_title");
			{
				m_testBtnArr = new Button[m_audioFlow.childCount];
				for (int i = 0; i < m_testBtnArr.Length; i++)
				{
					// Copying i gives each listener its own index. The for variable is shared
					// across iterations, so capturing it directly would leave every button with
					// the final count.
					int type = i;
					Button btn = U3dUtils.UITools.GetControl<Button>(m_audioFlow.GetChild(i));
					btn.onClick.AddListener(() =>
					{
						recognizeType = type;
						for (int j = 0; j < m_testBtnArr.Length; j++)
						{
							m_testBtnArr[j].image.color = Color.gray;
						}
						btn.image.color = Color.green;
						// Only switching into type 0 stops AudioLib, and only switching out of 0
						// reinitialises the rhythm engine. Moves between other types touch
						// neither.
						if (recognizeType != lastRecognizeType)
						{
							if (recognizeType == 0)
							{
								AudioLib.Stop();
							}
							else if (lastRecognizeType == 0)
							{
								AudioLib.InitRhythm();
							}
						}
						lastRecognizeType = recognizeType;
					});
					m_testBtnArr[i] = btn;
				}
				m_testView.gameObject.SetActive(false);
				// Selecting button 1 at start sets recognizeType to 1. Because lastRecognizeType
				// is -1, neither Stop nor InitRhythm runs. audioFlow needs at least two child
				// buttons for this call.
				m_testBtnArr[1].onClick.Invoke();//基础播放
			}
			if (AppConfig.isShowTestUI)
			{
				// The panel and button are lifted four levels up and given a high sibling index so
				// they sit after their new siblings.
				Transform parent = m_testView.parent.parent.parent.parent;
				this.m_testBtn.transform.SetParent(parent);
				this.m_testBtn.transform.SetSiblingIndex(1000);
				this.m_testBtn.gameObject.SetActive(true);
				this.m_testView.SetParent(parent);
				this.m_testView.SetSiblingIndex(1000);
				this.m_testBtn.gameObject.SetActive(true);
			}
			else
			{
				this.m_testBtn.gameObject.SetActive(false);
			}
			m_testBtn.onClick.AddListener(() =>
			{
				m_testView.gameObject.SetActive(!m_testView.gameObject.activeSelf);
			});
			m_clearBtn.onClick.AddListener(() =>
			{
				m_testView.gameObject.SetActive(false);
			});
			m_speedSlider.onValueChanged.AddListener((playSpeed) =>
			{
				SetSpeed(playSpeed, false);
			});
			m_metronomeBtn.onClick.AddListener(() =>
			{
				emplayer.employer.initData.data_rhythmPlay.isOpenMetronome = !emplayer.employer.initData.data_rhythmPlay.isOpenMetronome;
				_RefreshMetronome();
			});
			m_speedInputField.onValueChanged.AddListener((speedStr) =>
			{
				try
				{
					float playSpeed = Convert.ToInt32(speedStr);
					// Clamping keeps the speed between 0.2 and 3, so an entry of 5 becomes 3. Text
					// that fails to convert is caught and changes nothing.
					playSpeed = Mathf.Clamp(playSpeed, 0.2f, 3f);
					m_speedSlider.value = playSpeed;
					SetSpeed(playSpeed, true);
				}
				catch (Exception)
				{

				}
			});
			U3dSingleton<BangsDeviceUtils>.Instance.AddListener(emplayer.rootRt,"游戏普.m_testBtn", onScreenModeChanged);
		}
		
		
		private void onScreenModeChanged(BangsDeviceUtils.BangsData data)
		{
			// In LandscapeLeft the button is pushed past the liuHaiWidth inset plus 10. In
			// LandscapeRight it sits at 10, and portrait leaves it where it is.
			if (data.screenOrientation == ScreenOrientation.LandscapeLeft)
			{
				CTransform.SetPositionX(m_testBtn, (data.liuHaiWidth + 10));
			}
			else if (data.screenOrientation == ScreenOrientation.LandscapeRight)
			{
				CTransform.SetPositionX(m_testBtn, 10);
			}
			else if (data.screenOrientation == ScreenOrientation.Portrait)
			{
			}
		}

		/// <summary>
		/// 设置播放速度
		/// </summary>
		private void SetSpeed(float playSpeed, bool isInputField)
        {
			emplayer.rhythmVariableSpeed.playSpeed = playSpeed;
			m_speedSliderText.text = string.Format("速度 = {0}", playSpeed);
			// Input-field edits skip rewriting the field so the text being typed is not replaced.
			// Only slider changes mirror the value into the field.
			if (!isInputField)
			{
				m_speedInputField.text = string.Format("{0}", playSpeed);
			}
		}
		//刷新节拍器
		private void _RefreshMetronome()
		{
			m_metronomeBtnText.text = emplayer.employer.initData.data_rhythmPlay.isOpenMetronome ? "节拍器 打开" : "节拍器 关闭";
			// Called without a time, so only the metronome track and flag change and MIDI keeps
			// its position.
			emplayer.bgAudio.SetOpenMetronome() ;
		}
		/// <summary>
		/// 初始化数据
		/// </summary>
		public void InitSetData()
		{
			// Setting the slider to 1 fires its listener, which pushes speed 1 to the player if
			// the value changed.
			m_speedSlider.value = 1;
			_RefreshMetronome();
		}

		/// <summary>
		/// 分支设置是否显示
		/// </summary>
		public void BranchSetIsShow(bool isShow, string callLog = "")
        {
			if (AppConfig.isShowTestUI)
			{
				m_testBtn.gameObject.SetActive(isShow);
			}
        }
	}
}
