/*
 * Registers the course-list and home panels with UIManage so they can be created by name. Each
 * call passes a key, an alias array and a factory lambda that builds a new panel instance every
 * time it runs. Panels elsewhere are opened or closed by short names such as "LessonSharePanel",
 * "CourseListPanel" and "SongExtendPanel", which match the second entry of these alias arrays.
 */
using UI00;

namespace AutoCodeUI
{
    public class RegisterUI_U3dFixMain
    {
        /// <summary>
        /// Must run before any of these panels is opened by name. The entries differ only in key,
        /// aliases and the constructed type.
        /// </summary>
        public static void RegisterUIType()
        {
            // The alias array holds the full namespaced name first and the bare class name second.
            UIManage.RegisterUI(new UIRegisterData("CourseList.ChoiceSongPanel", new string[] { "CourseList.ChoiceSongPanel", "ChoiceSongPanel" }, () => new CourseList.ChoiceSongPanel()));
            UIManage.RegisterUI(new UIRegisterData("CourseList.HeadsetTipsPanel", new string[] { "CourseList.HeadsetTipsPanel", "HeadsetTipsPanel" }, () => new CourseList.HeadsetTipsPanel()));
            UIManage.RegisterUI(new UIRegisterData("CourseList.LessonSharePanel", new string[] { "CourseList.LessonSharePanel", "LessonSharePanel" }, () => new CourseList.LessonSharePanel()));
            UIManage.RegisterUI(new UIRegisterData("CourseList.LightingCourseTipPanel", new string[] { "CourseList.LightingCourseTipPanel", "LightingCourseTipPanel" }, () => new CourseList.LightingCourseTipPanel()));
            UIManage.RegisterUI(new UIRegisterData("CourseList.MobileDetailCourseListPanel", new string[] { "CourseList.MobileDetailCourseListPanel", "MobileDetailCourseListPanel" }, () => new CourseList.MobileDetailCourseListPanel()));
            UIManage.RegisterUI(new UIRegisterData("CourseList.NotCompleteCoursePanel", new string[] { "CourseList.NotCompleteCoursePanel", "NotCompleteCoursePanel" }, () => new CourseList.NotCompleteCoursePanel()));
            UIManage.RegisterUI(new UIRegisterData("CourseList.SongExtendPanel", new string[] { "CourseList.SongExtendPanel", "SongExtendPanel" }, () => new CourseList.SongExtendPanel()));
            UIManage.RegisterUI(new UIRegisterData("CourseList.StandardCoursePanel", new string[] { "CourseList.StandardCoursePanel", "StandardCoursePanel" }, () => new CourseList.StandardCoursePanel()));
            // This type sits in the global namespace, so both aliases are the same string and
            // global:: picks the top-level class in the factory.
            UIManage.RegisterUI(new UIRegisterData("UI_Test02", new string[] { "UI_Test02", "UI_Test02" }, () => new global::UI_Test02()));
            UIManage.RegisterUI(new UIRegisterData("UI02.CourseListPanel", new string[] { "UI02.CourseListPanel", "CourseListPanel" }, () => new UI02.CourseListPanel()));
            UIManage.RegisterUI(new UIRegisterData("UI02.HomePagePanel", new string[] { "UI02.HomePagePanel", "HomePagePanel" }, () => new UI02.HomePagePanel()));
            UIManage.RegisterUI(new UIRegisterData("UI02.HomeTabbarPanel", new string[] { "UI02.HomeTabbarPanel", "HomeTabbarPanel" }, () => new UI02.HomeTabbarPanel()));
            UIManage.RegisterUI(new UIRegisterData("UI02.ScorePanel", new string[] { "UI02.ScorePanel", "ScorePanel" }, () => new UI02.ScorePanel()));
        }
    }
}
