// Stand-in for AOT.MonoPInvokeCallbackAttribute (Unity/Mono): marks a static method that native code calls back; off-device it only carries the delegate type.
using System;

namespace AOT
{
    [AttributeUsage(AttributeTargets.Method)]
    public class MonoPInvokeCallbackAttribute : Attribute
    {
        public MonoPInvokeCallbackAttribute(Type type)
        {
        }
    }
}
