/*
 * Gives a copy of a vector with only its y replaced.
 */
using UnityEngine;

namespace ExtensityMethodLibrary
{
    public static class VectorExtensions
    {
        public static Vector3 SetY(this Vector3 v, float y)
        {
            v.y = y;
            return v;
        }
    }
}
