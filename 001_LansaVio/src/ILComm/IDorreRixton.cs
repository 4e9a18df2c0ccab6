/*
 * Gives each class T one shared instance, created with new T() on the first read of Instance and
 * returned on every later read.
 */
using U3dUtils;
namespace ILComm
{
    public abstract class IDorreRixton<T> where T : class, new()
    {
        private static T _instance;

        public static T Instance
        {
            get
            {
                if (IDorreRixton<T>._instance == null)
                {
                    IDorreRixton<T>._instance = new T();
                }

                return IDorreRixton<T>._instance;
            }
        }
    }
}
