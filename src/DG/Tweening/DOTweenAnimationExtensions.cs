/*
 * Extension reporting whether a component is of type T or derives from it.
 */
using UnityEngine;

#pragma warning disable 1591
namespace DG.Tweening
{
    public static class DOTweenAnimationExtensions
    {
        public static bool IsSameOrSubclassOf<T>(this Component t)
        {
            return t is T;
        }
    }
}
