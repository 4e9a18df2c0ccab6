/*
 * Holds a UI type registration hook whose body is empty.
 */
namespace AutoCode
{
    public class RegisterGame_U3dFixMain
    {
        public static void RegisterUIType()
        {
        }
    }
}
