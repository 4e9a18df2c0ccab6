// Stand-in for xLua (XLua.LuaEnv) over MoonSharp: one MoonSharp Script per LuaEnv; Lua print goes to Debug.Log.
// It also holds the value conversions between C# and Lua that LuaTable and LuaFunction use.
using System;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Runtime.CompilerServices;
using MoonSharp.Interpreter;
using MoonSharp.Interpreter.Interop;
using MoonSharp.Interpreter.Loaders;

namespace XLua
{
    /// <summary>
    /// A Lua error (compile or run time), with the chunk name and position in its message, as xLua reports it.
    /// </summary>
    public class LuaException : Exception
    {
        public LuaException(string message, Exception inner) : base(message, inner)
        {
        }
    }

    public class LuaEnv
    {
        internal readonly Script script;

        public LuaTable Global { get; private set; }

        static LuaEnv()
        {
            // MoonSharp takes the UnityEngine stand-in for Unity and sets up its Unity asset loader, which fails
            // and prints a stack trace; keep that off the console and load require'd files from disk instead.
            TextWriter console = Console.Out;
            Console.SetOut(TextWriter.Null);
            try
            {
                RuntimeHelpers.RunClassConstructor(typeof(Script).TypeHandle);
            }
            finally
            {
                Console.SetOut(console);
            }
            Script.DefaultOptions.ScriptLoader = new FileSystemScriptLoader();
            // Any C# object handed to Lua becomes userdata whose public members scripts can read (gameObject.name).
            UserData.RegistrationPolicy = InteropRegistrationPolicy.Automatic;
        }

        public LuaEnv()
        {
            script = new Script(CoreModules.Preset_Complete);
            script.Options.DebugPrint = s => UnityEngine.Debug.Log(s);
            Global = new LuaTable(this, script.Globals);
        }

        public LuaTable NewTable()
        {
            return new LuaTable(this, new Table(script));
        }

        /// <summary>
        /// Runs a chunk (in env's table when given, else in the globals); returns what the chunk returns.
        /// </summary>
        public object[] DoString(string chunk, string chunkName = "chunk", LuaTable env = null)
        {
            try
            {
                return ToResults(script.DoString(chunk, env == null ? null : env.table, chunkName));
            }
            catch (InterpreterException ex)
            {
                throw new LuaException(ex.DecoratedMessage ?? ex.Message, ex);
            }
        }

        // ---- conversions ----

        internal object[] ToResults(DynValue ret)
        {
            if (ret == null || ret.Type == DataType.Void)
            {
                return new object[0];
            }
            if (ret.Type == DataType.Tuple)
            {
                return ret.Tuple.Select(v => ToObject(v)).ToArray();
            }
            return new object[] { ToObject(ret) };
        }

        internal DynValue ToLua(object o)
        {
            switch (o)
            {
                case null:
                    return DynValue.Nil;
                case DynValue d:
                    return d;
                case LuaTable t:
                    return DynValue.NewTable(t.table);
                case LuaFunction f:
                    return f.func;
                case string s:
                    return DynValue.NewString(s);
                case bool b:
                    return DynValue.NewBoolean(b);
                case Delegate del:
                    return DynValue.NewCallback(DelegateToLua(del));
            }
            if (o is Enum || o is decimal || o.GetType().IsPrimitive && !(o is char))
            {
                return DynValue.NewNumber(Convert.ToDouble(o));
            }
            return UserData.Create(o);
        }

        // A C# delegate as a Lua function: Lua arguments are converted to the delegate's parameter types.
        Func<ScriptExecutionContext, CallbackArguments, DynValue> DelegateToLua(Delegate d)
        {
            ParameterInfo[] ps = d.Method.GetParameters();
            return (ctx, args) =>
            {
                object[] a = new object[ps.Length];
                for (int i = 0; i < ps.Length; i++)
                {
                    a[i] = ToClr(i < args.Count ? args[i] : DynValue.Nil, ps[i].ParameterType);
                }
                return ToLua(d.DynamicInvoke(a));
            };
        }

        internal object ToObject(DynValue v)
        {
            switch (v.Type)
            {
                case DataType.Boolean:
                    return v.Boolean;
                case DataType.Number:
                    return v.Number;
                case DataType.String:
                    return v.String;
                case DataType.Table:
                    return new LuaTable(this, v.Table);
                case DataType.Function:
                case DataType.ClrFunction:
                    return new LuaFunction(this, v);
                case DataType.UserData:
                    return v.UserData.Object;
                case DataType.Tuple:
                    return v.Tuple.Length == 0 ? null : ToObject(v.Tuple[0]);
            }
            return null;
        }

        internal object ToClr(DynValue v, Type type)
        {
            object def = type.IsValueType && Nullable.GetUnderlyingType(type) == null ? Activator.CreateInstance(type) : null;
            if (v == null || v.IsNil())
            {
                return def;
            }
            if (type == typeof(bool))
            {
                return v.CastToBool();
            }
            if (type == typeof(string))
            {
                return v.Type == DataType.String || v.Type == DataType.Number ? v.CastToString() : ToObject(v)?.ToString();
            }
            if (typeof(Delegate).IsAssignableFrom(type) && (v.Type == DataType.Function || v.Type == DataType.ClrFunction))
            {
                return MakeDelegate(type, new LuaFunction(this, v));
            }
            object o = ToObject(v);
            if (type.IsInstanceOfType(o))
            {
                return o;
            }
            Type target = Nullable.GetUnderlyingType(type) ?? type;
            double? n = v.Type == DataType.Number ? v.Number : v.CastToNumber();
            if (n.HasValue && target.IsEnum)
            {
                return Enum.ToObject(target, (long)n.Value);
            }
            if (n.HasValue && (target.IsPrimitive || target == typeof(decimal)))
            {
                return Convert.ChangeType(n.Value, target);
            }
            return def;
        }

        // A delegate of the given type that calls the Lua function and converts its first result to the return type.
        Delegate MakeDelegate(Type type, LuaFunction f)
        {
            MethodInfo invoke = type.GetMethod("Invoke");
            ParameterExpression[] ps = invoke.GetParameters().Select(p => Expression.Parameter(p.ParameterType, p.Name)).ToArray();
            Expression call = Expression.Call(Expression.Constant(f), typeof(LuaFunction).GetMethod("CallAs", BindingFlags.Instance | BindingFlags.NonPublic),
                Expression.NewArrayInit(typeof(object), ps.Select(p => (Expression)Expression.Convert(p, typeof(object)))),
                Expression.Constant(invoke.ReturnType, typeof(Type)));
            Expression body = invoke.ReturnType == typeof(void) ? call : Expression.Convert(call, invoke.ReturnType);
            return Expression.Lambda(type, body, ps).Compile();
        }
    }
}
