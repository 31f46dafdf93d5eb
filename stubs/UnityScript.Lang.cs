// Stand-in for UnityScript's runtime, which can't be had here: the run-time method lookup that
// compiled UnityScript calls.
using System;
using System.Reflection;

namespace UnityScript.Lang
{
    public static class UnityRuntimeServices
    {
        // Calls the method `name` with `args`: a static one where the target is a Type, else the target's own.
        public static object Invoke(object target, string name, object[] args, Type scriptBaseType)
        {
            var type = target as Type;
            if (type != null)
            {
                return type.GetMethod(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, args);
            }
            return target.GetType().GetMethod(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).Invoke(target, args);
        }
    }
}
