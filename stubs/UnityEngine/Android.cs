// Stand-in for Unity's Android bridge (AndroidJavaObject, AndroidJavaClass, AndroidJavaProxy): off-device there is no Java side.
using System;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Constructing an AndroidJavaObject or an AndroidJavaClass always throws AndroidJavaException,
    /// and the other members do nothing or return the type's default. AndroidJavaProxy.Invoke calls
    /// the first method it finds with that name and argument count, searching from the subclass
    /// upward.
    /// </summary>
    public sealed class AndroidJavaException : Exception
    {
        public AndroidJavaException(string message) : base(message)
        {
        }

        public AndroidJavaException(string message, string javaStackTrace) : base(message)
        {
        }
    }

    public class AndroidJavaObject : IDisposable
    {
        public AndroidJavaObject(string className, params object[] args)
        {
            throw new AndroidJavaException("not on an Android device");
        }

        internal AndroidJavaObject()
        {
            throw new AndroidJavaException("not on an Android device");
        }

        public void Call(string methodName, params object[] args)
        {
        }

        public ReturnType Call<ReturnType>(string methodName, params object[] args)
        {
            return default(ReturnType);
        }

        public void CallStatic(string methodName, params object[] args)
        {
        }

        public ReturnType CallStatic<ReturnType>(string methodName, params object[] args)
        {
            return default(ReturnType);
        }

        public FieldType Get<FieldType>(string fieldName)
        {
            return default(FieldType);
        }

        public void Set<FieldType>(string fieldName, FieldType val)
        {
        }

        public FieldType GetStatic<FieldType>(string fieldName)
        {
            return default(FieldType);
        }

        public void Dispose()
        {
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base()
        {
        }
    }

    // Constructs fine; its Java interface never calls it here. Invoke calls the C# method of that
    // name, so a test can play the Java side.
    public class AndroidJavaProxy
    {
        public readonly string javaInterface;

        public AndroidJavaProxy(string javaInterface)
        {
            this.javaInterface = javaInterface;
        }

        public virtual AndroidJavaObject Invoke(string methodName, object[] args)
        {
            int n = args == null ? 0 : args.Length;
            for (Type t = GetType(); t != null && t != typeof(AndroidJavaProxy); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name == methodName && m.GetParameters().Length == n)
                    {
                        return m.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null) as AndroidJavaObject;
                    }
                }
            }
            throw new Exception("No such proxy method: " + GetType().Name + "." + methodName);
        }
    }
}
