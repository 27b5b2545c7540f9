using Slash.Unity.DataBind.Core.Presentation;
using UnityEngine;

namespace Vellaro.UI.DataBind
{
    public static class ContextExtensions
    {
        /// <summary>
        /// The data-binding context the object's ContextHolder holds, as T (null without a holder or of another type).
        /// </summary>
        public static T GetContext<T>(this GameObject gameObject) where T : class
        {
            ContextHolder holder = gameObject.GetComponent<ContextHolder>();
            return holder == null ? null : holder.Context as T;
        }
    }
}
