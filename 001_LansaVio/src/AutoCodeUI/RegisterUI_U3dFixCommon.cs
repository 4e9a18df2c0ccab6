/*
 * Two empty registration hooks: Unity runs the UI one before the first scene loads, and the game
 * one runs only when something calls it.
 */
using CSUtils;
using UIFrame;
using UnityEngine;
using AutoCode;
using AutoCodeConfig;

namespace AutoCodeUI
{
    public class RegisterUI_U3dFixCommon
    {
        [RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.BeforeSceneLoad)]
        public static void RegisterUIType()
        {

        }

    }
}
namespace AutoCode
{
    public class RegisterGame_U3dFixCommon
    {
        public static void RegisterUIType()
        {

        }
    }


}
