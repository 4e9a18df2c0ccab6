/*
 * Data holder for one string's tuning window, filled only through the constructor;
 * PitchUtil.initSpecialTuner builds one per string.
 */
namespace Assets.Scripts.Tuner
{
    /// <summary>
    /// 一根弦的调音规则：pos 弦索引(第1弦为 0)，fre 标准频率(Hz)，
    /// 听到的频率落在 [minFre, maxFre] 内就算在调这根弦，指针按 (频率-fre)*cursorStep 偏移；
    /// resName 为弦的音名(特殊调弦时显示在弦按钮上)
    /// </summary>
    public class TunerRule
    {
        public int pos;
        /// <summary>
        /// initSpecialTuner stores the same key in name and in resName.
        /// </summary>
        public string name;
        public float fre;
        public float minFre;
        public float maxFre;
        /// <summary>
        /// initSpecialTuner sets this to 6 in every rule it builds.
        /// </summary>
        public int cursorStep;
        public string resName;

        public TunerRule(int pos, string name, float fre, float minFre, float maxFre, int cursorStep, string resName)
        {
            this.pos = pos;
            this.name = name;
            this.fre = fre;
            this.minFre = minFre;
            this.maxFre = maxFre;
            this.cursorStep = cursorStep;
            this.resName = resName;
        }
    }
}
