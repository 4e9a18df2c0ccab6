/// <summary>
/// 节奏谱工具
/// </summary>
public class RhythmUtil
{
    /// <summary>
    /// 切片(和弦卡片等)排版用的参数：四分音符宽 48，线距 60，谱高 4 个线距
    /// </summary>
    public RenderInfor SliceRenderInfor = new RenderInfor
    {
        baseNoteWidth = 48,
        spaceHeight = 60,
        viewHeight = 240,
        type = (int)RenderInfor.TYPE.MusicScore,
    };

    /// <summary>
    /// 有音、且每个音都是延音
    /// </summary>
    public static bool isTieBeat(BeatRender beatRender)
    {
        // A rest (isEmpty == 1), a null note array or a beat with no notes never counts as tied.
        if (beatRender.isEmpty == 1 || beatRender.noteRenderArr == null || beatRender.noteRenderArr.Length == 0)
        {
            return false;
        }
        foreach (NoteRender noteRender in beatRender.noteRenderArr)
        {
            // A single note whose isTied is not 1 is enough to fail, so a chord counts only when
            // every note carries the tie.
            if (noteRender.isTied != 1)
            {
                return false;
            }
        }
        return true;
    }
}
