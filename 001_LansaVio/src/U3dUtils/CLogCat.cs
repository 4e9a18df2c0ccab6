/*
 * Holds one shared set of three log switches: info, errors and call stacks. GetInstance creates
 * the object on first use, Init sets all three switches, and Clear turns them all off.
 */
namespace U3dUtils
{
    /// <summary>
    /// 工具运行的日志开关：每轮工具开始时设定(写信息、写错误、带调用栈)
    /// </summary>
    public class CLogCat
    {
        static CLogCat _instance;

        public bool isLog { get; private set; }
        public bool isError { get; private set; }
        public bool isStack { get; private set; }

        public static CLogCat GetInstance()
        {
            if (_instance == null)
            {
                _instance = new CLogCat();
            }
            return _instance;
        }

        /// <summary>
        /// isStack stays off when the caller passes only the first two flags.
        /// </summary>
        public void Init(bool isLog, bool isError, bool isStack = false)
        {
            this.isLog = isLog;
            this.isError = isError;
            this.isStack = isStack;
        }

        /// <summary>
        /// 开关回到默认(都关)
        /// </summary>
        public void Clear(bool isClearAll)
        {
            isLog = false;
            isError = false;
            isStack = false;
        }
    }
}
