/*
 * Groups the sprites for line-style markings and bend arrows into one object. The constructor is
 * private, so instances come only from GetObj, which copies nine sprites out of a dictionary by
 * fixed key names.
 */
using System.Collections.Generic;
using com.jaltavex.BGT.structs;
using UnityEngine;
using UnityEngine.UI;

namespace U3dHotfix.IGames.GRhythm1014
{
    /**
     * sprite素材整合
     */
    public class SpriteSet
    {
        /**
         * 线图图片
         */
        public Sprite tileSprite;
        public Sprite slideSprite;
        public Sprite hammerOnOrPullOff1Sprite;
        public Sprite hammerOnOrPullOff2Sprite;

        /**
         * 推弦等箭头效果饰图片
         */
        public Sprite bend_1;
        /// <summary>
        /// bend_1 to bend_5 are filled from dictionary keys of the same names.
        /// </summary>
        public Sprite bend_2;
        public Sprite bend_3;
        public Sprite bend_4;
        public Sprite bend_5;

        /**
         * 构造
         */
        private SpriteSet()
        {
        }

        /**
         * 根据名字取出精灵图
         */
        public static SpriteSet GetObj(Dictionary<string, Sprite> spriteName_spriteDic)
        {
            // Each key must be present: the Dictionary indexer throws KeyNotFoundException for a
            // missing one, and no partly filled set is returned.
            SpriteSet spriteSet = new SpriteSet();
            /**
             * 线图图片
             */
            spriteSet.tileSprite = spriteName_spriteDic["tileSprite"];
            spriteSet.slideSprite = spriteName_spriteDic["slideSprite"];
            spriteSet.hammerOnOrPullOff1Sprite = spriteName_spriteDic["hammerOnOrPullOff1Sprite"];
            spriteSet.hammerOnOrPullOff2Sprite = spriteName_spriteDic["hammerOnOrPullOff2Sprite"];

            /**
             * 推弦等箭头效果饰图片
             */
            spriteSet.bend_1 = spriteName_spriteDic["bend_1"];
            spriteSet.bend_2 = spriteName_spriteDic["bend_2"];
            spriteSet.bend_3 = spriteName_spriteDic["bend_3"];
            spriteSet.bend_4 = spriteName_spriteDic["bend_4"];
            spriteSet.bend_5 = spriteName_spriteDic["bend_5"];

            return spriteSet;
        }
    }


}
