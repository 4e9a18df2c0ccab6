/*
 * Animated halo. While isPlay is true, the child image named sub grows from a base size and fades,
 * and the pulse restarts about every 0.8 seconds. SetSize fixes the base sizes and picks the mode,
 * and Update either enlarges the child's sizeDelta or scales it.
 */
using UnityEngine;
using UnityEngine.UI;

namespace U3dHotfix.IGames.GRhythm1014
{
	public class EffectHaloScale : MonoBehaviour
	{
		public Vector2 size = Vector2.one*50;
		private RectTransform rootRt;
		private Image subImg;
		private Vector2 subSize;
		private const float animMaxTime = 0.8f;
		private const float scaleMax = 75f;
		private Color currColor;
		public bool isPlay;
		private bool isExtendRect;

		void Awake ()
		{
			Init();
		}

		/// <summary>
		/// Caches the components once, guarded by rootRt. SetSize and SetColor call it, so they
		/// work even if reached before Awake.
		/// </summary>
		void Init()
		{
			if(rootRt == null)
			{
				rootRt = transform.GetComponent<RectTransform>();
				subImg = rootRt.Find("sub").GetComponent<Image>();
				this.currColor = subImg.color;
			}
		}

		public void SetSize(Vector2 size,float subExtend=10f,bool isExtendRect=true)
		{
			Init();
			this.size = size;
			this.isExtendRect = isExtendRect;

			rootRt.sizeDelta = size;
			if(isExtendRect)
				subSize = new Vector2(size.x+subExtend,size.y+subExtend);
			else
				subSize = size;
			subImg.rectTransform.sizeDelta = subSize;
		}

		public void SetColor(Color color)
		{
			if (subImg == null)
			{
				Init();
			}
			subImg.color = color;
			this.currColor = color;
		}

		private float scaleTime;
		void Update () 
		{
			if(!this.isPlay)
			{
				return;
			}
			// Wraps the cycle once it passes 0.8 s. Alpha is 0.5 minus the elapsed time: 0.5 at
			// the start and 0 from 0.5 s on, so the rest of each cycle is invisible.
			if(scaleTime>animMaxTime)
				scaleTime = 0;
			scaleTime+=Time.deltaTime;
			if(isExtendRect)
				subImg.rectTransform.sizeDelta = new Vector2(subSize.x+scaleTime*scaleMax,subSize.y+scaleTime*scaleMax);
			else
				subImg.rectTransform.localScale = Vector3.one * (1+scaleTime*0.5f);
			currColor.a = Mathf.Clamp01(0.5f-scaleTime);
			subImg.color = this.currColor;
		}
	}
}
