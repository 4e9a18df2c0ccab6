// Stand-in for xLua (XLua.LuaTable) over MoonSharp: a handle on a MoonSharp Table; keys and values convert as in LuaEnv.
using MoonSharp.Interpreter;

namespace XLua
{
    public class LuaTable
    {
        internal readonly LuaEnv env;
        internal readonly Table table;

        internal LuaTable(LuaEnv env, Table table)
        {
            this.env = env;
            this.table = table;
        }

        /// <summary>
        /// The value at key as T: LuaTable, LuaFunction, a delegate type (calls the Lua function), string, numbers, bool, or a C# object put in as userdata. nil gives default(T).
        /// </summary>
        public T Get<T>(string key)
        {
            return (T)env.ToClr(table.Get(env.ToLua(key)), typeof(T));
        }

        /// <summary>
        /// Sets table[key] = value; a null value removes the key (nil), C# objects go in as userdata, delegates as functions.
        /// </summary>
        public void Set<TKey, TValue>(TKey key, TValue value)
        {
            table.Set(env.ToLua(key), env.ToLua(value));
        }

        public override string ToString()
        {
            return "table :" + table.GetHashCode();
        }
    }
}
