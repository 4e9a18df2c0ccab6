/*
 * Data and card for single-tone wait mode. SingleToneWaitData creates a SingleToneWaitCard from
 * the player's pool when the roll list asks for one. When a card is bound to data, it registers
 * itself under its beat index and draws one of two things: a note block per note, centred on their
 * mean string height, or a single stroke/arpeggio bar from the lowest to the highest string, with
 * an optional chord diagram. It then rises in from the bottom and takes the neutral colour.
 * _Discard returns the pooled pieces and clears the registration. The colour, error, select and
 * play methods restyle the card by play state, and hexag6 mode changes both colours and minimum
 * sizes. CNoteRender wraps one note block.
 */
using com.jaltavex.BGT.structs;
using CSUtils;
using DG.Tweening;
using UI00;
using UnityEngine;
using U3dUtils;
using U3dUnity;


namespace U3dHotfix.IGames.GRhythm1014
{
	/// <summary>
	/// 单音 数据
	/// </summary>
    public class SingleToneWaitData : UI00.UICompRollList.CardData
    {
		/// <summary>
		/// Must be set before OnCreateCard, which gets its pool and parent through it.
		/// </summary>
		internal GRhythm1014_SingleToneWaitPlaySing emplayer;

        public WaitPlaySingTipsData waitPlaySingTipsData = new WaitPlaySingTipsData();
		public GR1014UIRollComp uiRollComp;
		public int beatIndex;
		public BeatRender beatRender;
		public StringData stringData;
        public ChordRender chordRender;
        public string subPrefabName;
	    public ESingleToneWaitType pefabType;
        public GameBeatStrokeBoxCardData strokeData;//筋 爆卡用

		public float realBeatOffsetWidth;

        public SingleToneWaitData(UI00.UICompRollList uiCompRoll, string prefabName, float wide, float high) : base(prefabName, wide, high)
        {
        }

        /// <summary>
        /// Same path as the beat cards: pooled root, shared beat parent, scale reset to one after
        /// reparenting.
        /// </summary>
        public override UICompRollList.Card OnCreateCard(string prefabName)
        {
			RectTransform m_rootRt = emplayer.employer.PoolGetObj(prefabName, 2);
			m_rootRt.SetParent(emplayer.employer.m_beatParent);
            m_rootRt.localScale = Vector3.one;

            SingleToneWaitCard card = new SingleToneWaitCard();
			card.InitBase(m_rootRt);
            card.Init(m_rootRt, emplayer);
            return card;
        }
    }

	/// <summary>
	/// 单音 UI
	/// </summary>
    public class SingleToneWaitCard : UICompRollList.Card
    {
        public static Color color_success = CColor.SetColor(Color.white, "20D08F");
        public static Color color_fail = CColor.SetColor(Color.white, "EE5F5F");

        const string _tag = "SingleToneWaitCard";

		internal GRhythm1014_SingleToneWaitPlaySing emplayer;

		internal SingleToneWaitData data;

		RectTransform m_noteRoot;
		RectTransform m_chordRoot;
		EffectHaloScale m_effect;

		//Arpeggio
		BeatRenderCard.StrokeArpeggio m_strokeObj;

		internal CChord m_chord;

		Vector2 subSize;
		Vector3 subCoreLPos;
		public CNoteRender[] noteArr;

		/// <summary>
		/// Smallest width and height of the hit area in hexag6 mode.
		/// </summary>
		const int hexag6WidthLimit = 75;



		/// <summary>
		/// 0 for stroke cards and after discard, when noteArr is null.
		/// </summary>
		public int noteLen {
            get {
                return noteArr?.Length ?? 0;
            }
        }


		//单音 执勾
		public virtual void Init(RectTransform _root, GRhythm1014_SingleToneWaitPlaySing emplayer)
        {
			this.emplayer = emplayer;

   			m_noteRoot = UITools.GetControl<RectTransform>(_root, "m_noteRoot");
			m_effect = UITools.GetControl<EffectHaloScale>(_root, "m_noteRoot/m_effect");
            m_chordRoot = UITools.GetControl<RectTransform>(_root, "m_noteRoot/m_chordRoot");


			m_effect.gameObject.SetActive(false);
			m_effect.transform.localScale = Vector3.one;
			m_effect.SetColor(emplayer.employer.isHexag6 ? CColor.SetColor(Color.white, "9E43ED") : Color.white);
        }


		/// <summary>
		/// Runs each time the card is bound to data. A later card with the same beatIndex replaces
		/// this entry in the player's map.
		/// </summary>
		protected override void _ResetInitData(UICompRollList.CardData cardData)
        {
			this.data = cardData as SingleToneWaitData;
			emplayer.beatIndex_singleToneWaitCardDic[data.beatIndex] = this;

			string msg = $"创建单音.......{cardData.__index}";
			CLog.i(_tag, msg);

			float unitLen = emplayer._stringData.stringUnitLen;
            // Keeps the note size between 50 and 95: a string spacing of 120 gives 95, and 40
            // gives 50.
            unitLen = Mathf.Clamp(unitLen, 50, 95);
			if (data.pefabType == ESingleToneWaitType.noteRender)
            {
                subCoreLPos = Vector2.zero;
                noteArr = new CNoteRender[data.beatRender.noteRenderArr.Length];
                Vector3[] posArr = new Vector3[noteArr.Length];
                for (int i = 0; i < noteArr.Length; i++)
	            {
                    var note = data.beatRender.noteRenderArr[i];
                    // note.index picks the string; its height becomes the block's local y.
                    var localStringPos = data.stringData.stringHighArr[note.index];

                    RectTransform _noteRoot = emplayer.employer.PoolGetObj(data.subPrefabName, 2);
                    _noteRoot.SetParent(m_noteRoot);
                    _noteRoot.localScale = Vector3.one;
                    var localPos = new Vector3(0, localStringPos);
                    _noteRoot.localPosition = localPos;
                    posArr[i] = localPos;
                    subCoreLPos += localPos;
                    _noteRoot.gameObject.SetActive(true);
                    CNoteRender ct = new CNoteRender().InitUI(_noteRoot, unitLen);
                    ct.m_name.text = note.fret.ToString();
                    noteArr[i] = ct;
                }

                subCoreLPos /= noteArr.Length;
                m_noteRoot.localPosition = subCoreLPos;

                NoteRender[] noteRenders = data.beatRender.noteRenderArr;
                int lenStringCount = 1;
                if (noteRenders.Length > 1) {
                    // Only the first and last notes are used to get the string span, counted
                    // inclusively. Indices 1 and 4 give 4 strings, and with unitLen 60 the height
                    // is 60*3 + 58.8 = 238.8.
                    lenStringCount = Mathf.Abs(noteRenders[0].index - noteRenders[noteRenders.Length - 1].index) + 1;
                }
                float subHitHeight = unitLen * (lenStringCount - 1) + unitLen * 0.98f;
                subSize = new Vector2(unitLen * 1f, subHitHeight);
                // hexag6 raises either side of the hit area to at least 75.
                if (emplayer.employer.isHexag6) {
                    if(subSize.x < hexag6WidthLimit) {
                        subSize.x = hexag6WidthLimit;
                    }
                    if(subSize.y < hexag6WidthLimit) {
                        subSize.y = hexag6WidthLimit;
                    }
                }
                for (int i = 0; i < posArr.Length; i++) {
                    noteArr[i].rootRt.localPosition = posArr[i] - subCoreLPos;
                }
            }
			else //Stroke arpeggio
            {
                _DarwStrokeArpeggio(data.subPrefabName, unitLen);

                if (data.strokeData.matchChord)
                {
						float chordTabWidth = CChord.chordTableWidth * 0.5f;
                        // Uses the subCoreLPos that _DarwStrokeArpeggio just set, and moves the
                        // chord left by half the chord table width.
                        m_chordRoot.localPosition = -subCoreLPos - Vector3.right * chordTabWidth;
                        m_chord = emplayer.chordCardTool.createChordNode(data.chordRender, data.stringData.stringNum, m_chordRoot, 0f, new Vector2(0f, 10f) );
                }
            }

            //音符下落
            SetEnterAnim(m_noteRoot, data.__index, m_noteRoot.position);

			// The halo follows the hit area computed above.
			m_effect.SetSize(subSize, 10, !data.emplayer.employer.isHexag6);
            SetColor(EPlaySingState.e00_null);
        }

        /// <summary>
        /// Gets the lowest and highest string index used. Starting at 255 and 0 means an empty note
        /// array leaves those starting values in place.
        /// </summary>
        private void _DarwStrokeArpeggio(string partPrefabName, float unitLen)
        {
            NoteRender[] arr = data.beatRender.noteRenderArr;
            int min_idx = 255;
            int max_idx = 0;
            for (int i = 0; i < arr.Length; i++)
            {
                NoteRender item = arr[i];
                if (min_idx > item.index)
                    min_idx = item.index;
                if (max_idx < item.index)
                    max_idx = item.index;
            }

	        float sizeWidth = unitLen * 1f;
	        var stringArr = data.stringData.stringHighArr;
	        // The heights are negated and then negated back through mid, so the root sits halfway
	        // between the two strings: heights 10 and 90 give y = 50.
	        var from = -stringArr[min_idx];
	        var to = -stringArr[max_idx];
	        var mid = Mathf.Lerp(from, to, 0.5f);
	        subCoreLPos = new Vector3(0, -mid, 0);
	        m_noteRoot.localPosition = subCoreLPos;

	        RectTransform strokeRt = emplayer.employer.PoolGetObj(partPrefabName, 2);
	        strokeRt.gameObject.SetActive(true);
	        strokeRt.SetParent(m_noteRoot);
            strokeRt.localScale = Vector3.one;
	        strokeRt.localPosition = Vector3.zero;
	        m_strokeObj = new BeatRenderCard.StrokeArpeggio();
            m_strokeObj.strokeRt = strokeRt;
	        m_strokeObj.spriteRenderer = UITools.GetControl<SpriteRenderer>(strokeRt, "");
	        m_strokeObj.arrowSr = UITools.GetControl<SpriteRenderer>(strokeRt, "arrowBar/arrow");
            //根据字符 宽度 算出 高度
	        float widthLimit = 100;
	        float heightLimit = 100;
	        // In hexag6 the width is fixed at 75 and the background sprite is hidden; otherwise
	        // the arrow bar is 1.5 block heights shorter than the bar length.
	        if (data.emplayer.employer.isHexag6){
		        sizeWidth = hexag6WidthLimit;
				widthLimit = to - from + unitLen * 0.98f; 
				heightLimit = to - from + unitLen * 0.98f  * 0.5f;
				m_strokeObj.spriteRenderer.enabled = false;

	        }else{
				widthLimit = to - from + unitLen * 0.98f;
				heightLimit = widthLimit - unitLen * 0.98f * 1.5f - 0f;
				m_strokeObj.spriteRenderer.enabled = true;
	        }


            // The y of subSize also sizes the halo in _ResetInitData.
            subSize = new Vector2(sizeWidth, widthLimit);
            strokeRt.SetSizeDelta(subSize);

	        float arrow_half_height = m_strokeObj.arrowSr.size.y * 0.5f;
	        RectTransform m_arrowBar = UITools.GetControl<RectTransform>(strokeRt, "arrowBar");
	        // Down strokes turn the arrow 180 degrees, and dir shifts the bar by half the arrow
	        // height in that direction.
	        m_arrowBar.eulerAngles = data.strokeData.directionIsDown ? Vector3.forward * 180 : Vector3.zero;
	        m_strokeObj.arrowBar = m_arrowBar;
	        int dir = data.strokeData.directionIsDown ? 1 : -1;
	        m_arrowBar.SetSizeDelta(new Vector2(m_arrowBar.rect.width, heightLimit));
	        m_arrowBar.localPosition = new Vector3(0, arrow_half_height * dir + 0,-5);
	        m_strokeObj.arrowBarSr = UITools.GetControl<SpriteRenderer>(strokeRt, "arrowBar");
	        // For arpeggios the bar sprite is chosen by note count, so arpeggioArr must have an
	        // entry at arr.Length.
	        if (partPrefabName == "m_arpeggioRenderPrefab")
            {
                m_strokeObj.arrowBarSr.sprite = data.uiRollComp.arpeggioArr[arr.Length];
            }
        }


		/// <summary>
		/// Undoes _ResetInitData: the map entry is set to null rather than removed, selection is
		/// cleared, and pooled blocks or the stroke bar go back to the death list. Chord children
		/// are destroyed, not pooled.
		/// </summary>
		protected override void _Discard()
		{
			emplayer.beatIndex_singleToneWaitCardDic[data.beatIndex] = null;
			SetIsSelect(false);


            if (data.pefabType == ESingleToneWaitType.noteRender)
            {
                for (int i = 0; i < noteArr.Length; i++)
                {
                    emplayer.employer.PoolSetToDeathList(data.subPrefabName, noteArr[i].rootRt);
                }
                noteArr = null;
            }
			else
            {
                emplayer.employer.PoolSetToDeathList(data.subPrefabName, m_strokeObj.strokeRt);
                m_strokeObj = null;
                if (m_chord != null)
                {
                    m_chord.gameObject.transform.DestroyAllChildren();
                    m_chord = null;
                }
            }
        }

        /// <summary>
        /// Puts the node at the bottom edge of the screen, at world y = minus half the screen
        /// height, and keeps x and z. After 0.1 s per index (index 3 waits 0.3 s) it moves back
        /// over 0.9 s with InOutBack.
        /// </summary>
        private void SetEnterAnim(RectTransform rt, int index, Vector3 targetPos)
        {
	        float popupDelay = index * 0.1f;
	        rt.position = new Vector3(targetPos.x,- CCanvas.m_currUIScreenSize.y * 0.5f, targetPos.z);
	        CDelay.Delay(popupDelay).SetCallGo(m_rootRt).onCallback = (delay)=>
	        {
		        rt.DOMove(targetPos, 0.9f).SetEase(DG.Tweening.Ease.InOutBack);
	        };
        }

		/// <summary>
		/// rt is not used. Selecting or deselecting always sets isPlay true, and only the active
		/// state changes.
		/// </summary>
		private void SetSelectAnim(RectTransform rt, bool isSelect)
		{
			m_effect.gameObject.SetActive(isSelect);
			m_effect.isPlay = true;
        }

        /// <summary>
        /// Note cards also turn each block's particle effect on or off; stroke cards only use the
        /// halo.
        /// </summary>
        public void SetIsSelect(bool isSelect)
        {
            SetSelectAnim(m_noteRoot, isSelect);
			if (data.pefabType == ESingleToneWaitType.noteRender)
			{
				for (int i = 0; i < noteArr.Length; i++)
				{
					CNoteRender ct = noteArr[i];
					ct.SetIsSelect(isSelect);
				}
			}
		}

        /// <summary>
        /// Saves the state in waitPlaySingTipsData, then picks a background and an outline colour.
        /// Neutral uses black for notes and the first arrow colour for strokes; error and correct
        /// put the result colour on the outline. hexag6 forces the outline to white and moves the
        /// result colour to the background.
        /// </summary>
        public void SetColor(EPlaySingState type)
        {
            data.waitPlaySingTipsData.eResultType = type;
            Color beat_bgColor = Color.white;
            Color ok_hollowColor = Color.green;
            switch (type)
            {
                case EPlaySingState.e00_null:
                    if (data.pefabType == ESingleToneWaitType.noteRender)
                    {
                        beat_bgColor = Color.black;
                    }
                    else
                    {
                        beat_bgColor = BeatRenderCard.arrowColorArr[0];
                    }
                    ok_hollowColor = Color.white;
                    break;
                case EPlaySingState.e02_error:
                    beat_bgColor = Color.white;
                    ok_hollowColor = color_fail;
                    break;
                case EPlaySingState.e01_correct:
                    beat_bgColor = Color.white;
                    ok_hollowColor = color_success;
                    break;
            }

            if (data.emplayer.employer.isHexag6) {
                ok_hollowColor = Color.white;
                switch (type) {
                    case EPlaySingState.e00_null:
                        beat_bgColor = Color.black;
                        break;
                    case EPlaySingState.e02_error:
                        beat_bgColor = color_fail;
                        break;
                    case EPlaySingState.e01_correct:
                        beat_bgColor = color_success;
                        break;
                }
            }

            if (data.pefabType == ESingleToneWaitType.noteRender)
            {
                for (int i = 0; i < noteArr.Length; i++)
                {
                    CNoteRender ct = noteArr[i];
                    ct.SetColor(beat_bgColor, ok_hollowColor);
                }
            }
			else
			{
                //空心块
                m_strokeObj.SetColor(ok_hollowColor, beat_bgColor);
            }
        }

        public void SetErrorColorAni()
        {
            if (data.pefabType == ESingleToneWaitType.noteRender)
            {
                for (int i = 0; i < noteArr.Length; i++)
                {
                    CNoteRender ct = noteArr[i];
                    ct.SetErrorColor(color_fail);
                }
            }
            else
			{
                m_strokeObj.SetErrorColor(color_fail);
            }
        }

        /// <summary>
        /// Starts or stops the halo without changing whether it is active.
        /// </summary>
        public void SetIsPlay(bool isPlay)
        {
            m_effect.isPlay = isPlay;
        }
    }

	/// <summary>
	/// One pooled note block: background sprite, fret text, and an optional particle effect.
	/// </summary>
	public class CNoteRender
	{
        internal SpriteRenderer m_bg;
        internal TextMesh m_name;
        internal ParticleSystem m_effectPs;
        internal RectTransform rootRt;
        public CNoteRender InitUI(RectTransform rootRt, float unitLen)
        {
            this.rootRt = rootRt;

            m_bg = UITools.GetControl<SpriteRenderer>(rootRt, "m_bg");
            m_name = UITools.GetControl<TextMesh>(rootRt, "m_name");
            // The height is 0.98 of the width: unitLen 60 gives 60 by 58.8.
            Vector2 size = new Vector2(unitLen * 1f, unitLen * 0.98f);//根据字符 宽度 算出 高度
            rootRt.SetSizeDelta(size);

            m_bg.size = size;

            m_effectPs = UITools.GetControl<ParticleSystem>(rootRt, "m_effect");
            if (m_effectPs != null)
            {
                m_effectPs.gameObject.SetActive(false);
                var main = m_effectPs.main;
                // The particle size is 1.6 times the block width, so 96 for a width of 60.
                main.startSizeMultiplier = size.x * 1.6f;
            }
            return this;
        }
        public void SetIsSelect(bool isSelect)
    	{
			m_effectPs?.gameObject.SetActive(isSelect);
    	}
        /// <summary>
        /// Finishes and kills tweens on m_bg first, so an error flash cannot overwrite the new
        /// colour later.
        /// </summary>
        public void SetColor(Color fontColor, Color bgColor)
        {
            //停止动画
            m_bg.DOComplete();
            m_bg.DOKill();
            m_name.color = fontColor;
            m_bg.color = bgColor;
        }
        public void SetErrorColor(Color color_fail)
        {
            //停止动画
            m_bg.DOComplete();
            // Shakes for 0.8 s. In parallel the colour goes to the fail colour in 0.15 s, then
            // back to white over 0.35 s after a 0.30 s delay, about 0.8 s in total. The shake runs
            // on the transform, so SetColor's DOKill on m_bg does not stop it.
            m_bg.transform.DOShakePosition(0.8f, 8f, 30, 90, false, true).SetEase(DG.Tweening.Ease.InExpo).SetAutoKill();
            m_bg.color = Color.white;
            m_bg.DOColor(color_fail, 0.15f).SetAutoKill().onComplete = ()=>
            {
                m_bg.DOColor(Color.white, 0.35f).SetDelay(0.30f).SetAutoKill();
            };
        }
	}
}
