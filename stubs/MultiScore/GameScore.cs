// Stand-in for the maker's score record of a played stave or notation game, and its grading (GameScoreClass).
public class GameScore
{
    // 0..100: the points of the judged beats (early 40, late 50, perfect 60) against 60 for each involved beat.
    public float curTotalScore;
    // Beats that count: the played beats of the judged tracks (rests left out).
    public int involveCount;
    // How many judged beats were early [0], late [1] and perfect [2]; the rest of involveCount were wrong or not heard.
    public int[] statusExclusiveCountArr = new int[3];

    // Adds one judged beat: points 40 early, 50 late, 60 perfect, anything else wrong.
    internal void AddBeat(int points)
    {
        if (points == 40)
        {
            statusExclusiveCountArr[0]++;
        }
        else if (points == 50)
        {
            statusExclusiveCountArr[1]++;
        }
        else if (points == 60)
        {
            statusExclusiveCountArr[2]++;
        }
        m_points += points > 0 ? points : 0;
        curTotalScore = involveCount > 0 ? m_points * 100f / (involveCount * 60f) : 0f;
    }

    private int m_points;
}

public static class GameScoreClass
{
    private static readonly string[] s_levels = { "D", "C", "B", "A", "S" };

    // percent: share of beats played early, late or perfect; perfect: share played perfect. level gets 0 (D) .. 4 (S).
    public static string CalGameLevel(float percent, float perfect, ref int level)
    {
        if (percent >= 0.95f && perfect >= 0.8f)
        {
            level = 4;
        }
        else if (percent >= 0.85f)
        {
            level = 3;
        }
        else if (percent >= 0.7f)
        {
            level = 2;
        }
        else if (percent >= 0.5f)
        {
            level = 1;
        }
        else
        {
            level = 0;
        }
        return s_levels[level];
    }
}
