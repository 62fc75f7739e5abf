using UnityEngine;

namespace UItool
{
    /// <summary>
    /// Transform helpers for screens.
    /// </summary>
    public static class TransformExtension
    {
        /// <summary>
        /// Puts t and everything below it on the named layer, as COM.SetLayer does.
        /// </summary>
        public static void SetLayer(this Transform t, string layer)
        {
            Common.COM.SetLayer(t, layer);
        }
    }
}
