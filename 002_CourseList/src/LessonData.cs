/*
 * One shared instance holds the current course, lesson and game ids plus the next-lesson flags as
 * public fields. Nothing here validates them, and the getters return the stored strings as they
 * are.
 */
using CSimpleJSON;

/// <summary>
/// 当前上的课：课程、课时、当前小游戏，由课程界面设置
/// </summary>
public class LessonData : Singleton<LessonData>
{
    public class TeacherUserData
    {
        public string avatar_url = "";
    }

    public class CourseData
    {
        public string courseId = "";
        public string courseName = "";
        /// <summary>曲谱定制课的课程 id(定制课按它打开下一课)</summary>
        public string score_lesson_id = "";
        /// <summary>
        /// Created along with the course data, so courseData.teacherUserData.avatar_url can be read
        /// before any server data arrives.
        /// </summary>
        public TeacherUserData teacherUserData = new TeacherUserData();
    }

    public CourseData courseData = new CourseData();
    public string lessonId = "";
    /// <summary>当前小游戏(模块)的 id</summary>
    public string gameId = "";
    public string teacher_avatar = "";
    /// <summary>每日调音提示音的地址，空时用随包的</summary>
    public string everyDayTunerAudioUrl = "";

    //------------------------------下一课(课节结束时由服务器返回)------------------------------
    /// <summary>下一课的 id，空或 "0" 为没有下一课</summary>
    public string next_lesson_id = "";
    /// <summary>下一课要先选歌，可选的歌是 next_choiceSongData</summary>
    public bool is_need_choiceSong = false;
    /// <summary>
    /// Has no initializer, so it stays null until something assigns it.
    /// </summary>
    public JSONNode next_choiceSongData;
    /// <summary>下一课已购买(没购买的要去付费)</summary>
    public bool is_next_lesson_purchased = false;
    /// <summary>下一课可免费体验(不登录也能上)</summary>
    public bool free_experience = false;
    /// <summary>下一课是组合课节</summary>
    public bool is_next_combine = false;
    /// <summary>课堂里要求购买，回到课程列表时打开付费页</summary>
    public bool isNeedOpenGoPayPanel = false;

    public string getCourserId()
    {
        // Returns an empty string until a course is set, since courseId starts out empty.
        return courseData.courseId;
    }

    public string getCurrentLessonId()
    {
        return lessonId;
    }
}
