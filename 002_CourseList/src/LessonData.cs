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
        public TeacherUserData teacherUserData = new TeacherUserData();
    }

    public CourseData courseData = new CourseData();
    public string lessonId = "";
    /// <summary>当前小游戏(模块)的 id</summary>
    public string gameId = "";
    public string teacher_avatar = "";
    /// <summary>每日调音提示音的地址，空时用随包的</summary>
    public string everyDayTunerAudioUrl = "";

    public string getCourserId()
    {
        return courseData.courseId;
    }

    public string getCurrentLessonId()
    {
        return lessonId;
    }
}
