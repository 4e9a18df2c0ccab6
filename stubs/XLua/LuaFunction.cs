// Stand-in for xLua (XLua.LuaFunction) over MoonSharp: a handle on a Lua function (a MoonSharp closure or callback).
using System;
using MoonSharp.Interpreter;

namespace XLua
{
    public class LuaFunction
    {
        internal readonly LuaEnv env;
        internal readonly DynValue func;

        internal LuaFunction(LuaEnv env, DynValue func)
        {
            this.env = env;
            this.func = func;
        }

        /// <summary>
        /// Calls the function; returns its results (Lua numbers as double, tables as LuaTable), empty when it returns nothing.
        /// </summary>
        public object[] Call(params object[] args)
        {
            return env.ToResults(Invoke(args));
        }

        // Used by the delegates LuaTable.Get builds: the first result as the delegate's return type.
        internal object CallAs(object[] args, Type returnType)
        {
            DynValue ret = Invoke(args);
            if (ret.Type == DataType.Tuple)
            {
                ret = ret.Tuple.Length == 0 ? DynValue.Nil : ret.Tuple[0];
            }
            return returnType == typeof(void) ? null : env.ToClr(ret, returnType);
        }

        DynValue Invoke(object[] args)
        {
            args = args ?? new object[0];
            DynValue[] a = new DynValue[args.Length];
            for (int i = 0; i < args.Length; i++)
            {
                a[i] = env.ToLua(args[i]);
            }
            try
            {
                return env.script.Call(func, a);
            }
            catch (InterpreterException ex)
            {
                throw new LuaException(ex.DecoratedMessage ?? ex.Message, ex);
            }
        }
    }
}
