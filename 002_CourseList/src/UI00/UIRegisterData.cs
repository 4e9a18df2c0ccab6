/*
 * Record that UIManage.RegisterUI stores under each entry of names, and whose onCreate Open calls
 * when no live instance exists for fullName.
 */
using System;

namespace UI00
{
    /// <summary>
    /// 界面注册信息：全名、可用来打开它的名字(全名和短名)、新建实例的方法
    /// </summary>
    public class UIRegisterData
    {
        public string fullName;
        public string[] names;
        public Func<UIBase> onCreate;

        public UIRegisterData(string fullName, string[] names, Func<UIBase> create)
        {
            this.fullName = fullName;
            this.names = names;
            this.onCreate = create;
        }
    }
}
