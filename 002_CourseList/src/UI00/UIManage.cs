/*
 * Static registry that maps every registered name to its registration and keeps one live UI
 * instance per full name. Open resolves a name through name_registerDic, then finds or creates the
 * instance in fullName_uiDic and opens it. Close and Destroy resolve names the same way, so
 * opening by short name and closing by full name reach the same instance. Names must be registered
 * with RegisterUI first; otherwise each call logs and does nothing, and Open returns null.
 */
using System.Collections.Generic;
using CSUtils;

namespace UI00
{
    /// <summary>
    /// 按名字(全名或短名)打开、关闭、销毁界面
    /// 每个界面一个实例(全名和短名共用)，第一次打开时新建，关闭后留着，Destroy 后忘掉；
    /// 实例的根物体已被销毁(如引擎重启)时重新新建
    /// </summary>
    public static class UIManage
    {
        private const string _tag = "UIManage";

        static Dictionary<string, UIRegisterData> name_registerDic = new Dictionary<string, UIRegisterData>();
        static Dictionary<string, UIBase> fullName_uiDic = new Dictionary<string, UIBase>();

        /// <summary>
        /// 注册到 names 里的每个名字下
        /// </summary>
        public static void RegisterUI(UIRegisterData data)
        {
            foreach (var name in data.names)
            {
                UIRegisterData old;
                // A name already held by another fullName is logged and then handed to the new
                // data; registering the same fullName again replaces it without a log.
                if (name_registerDic.TryGetValue(name, out old) && old.fullName != data.fullName)
                {
                    CLog.E(_tag, string.Format("界面名字重复注册，后注册的覆盖......{0}......{1}/{2}", name, old.fullName, data.fullName));
                }
                name_registerDic[name] = data;
            }
        }

        /// <summary>
        /// 打开(已打开的用新参数再 _Open 一次)；名字没注册返回 null
        /// </summary>
        public static UIBase Open(string name, Dictionary<string, object> paraDic)
        {
            UIRegisterData data = GetRegisterData(name);
            if (data == null)
            {
                return null;
            }
            UIBase ui;
            // A cached instance whose root RectTransform was destroyed counts as missing; a new
            // one is created and overwrites the old dictionary entry.
            if (!fullName_uiDic.TryGetValue(data.fullName, out ui) || ui.m_rootRt == null)
            {
                ui = data.onCreate();
                fullName_uiDic[data.fullName] = ui;
            }
            ui.Open(paraDic);
            return ui;
        }

        /// <summary>
        /// 打开：参数 key, value, key, value...
        /// </summary>
        public static UIBase OpenObj(string name, params object[] keyValues)
        {
            return Open(name, keyValues.ToDicSO());
        }

        public static void Close(string name)
        {
            if (GetRegisterData(name) == null)
            {
                return;
            }
            UIBase ui = GetUI(name);
            // An instance whose root was destroyed is treated as not open.
            if (ui == null || !ui.isOpen || ui.m_rootRt == null)
            {
                CLog.i(_tag, "界面没有打开，不用关闭......" + name);
                return;
            }
            ui.Close();
        }

        /// <summary>
        /// 关闭并销毁，之后再打开会新建实例
        /// </summary>
        public static void Destroy(string name)
        {
            UIBase ui = GetUI(name);
            if (ui == null)
            {
                return;
            }
            // GetUI returned non-null, so the name is registered and GetRegisterData gives a value
            // here; the entry is removed before SetDestroy so the next Open creates a new
            // instance.
            fullName_uiDic.Remove(GetRegisterData(name).fullName);
            ui.SetDestroy();
        }

        /// <summary>
        /// Unlike Open it never creates: it returns null for unregistered names and for UIs not
        /// opened yet.
        /// </summary>
        static UIBase GetUI(string name)
        {
            UIRegisterData data = GetRegisterData(name);
            UIBase ui;
            if (data == null || !fullName_uiDic.TryGetValue(data.fullName, out ui))
            {
                return null;
            }
            return ui;
        }

        static UIRegisterData GetRegisterData(string name)
        {
            UIRegisterData data;
            // Null is rejected before the lookup, since Dictionary throws on a null key.
            if (name == null || !name_registerDic.TryGetValue(name, out data))
            {
                CLog.E(_tag, "界面没有注册......" + name);
                return null;
            }
            return data;
        }
    }
}
