// Stand-in for the AOT MonoPInvokeCallback attribute (marks native callbacks for IL2CPP); it has no effect here.
using System;

namespace AOT
{
    [AttributeUsage(AttributeTargets.Method)]
    public class MonoPInvokeCallbackAttribute : Attribute
    {
        public MonoPInvokeCallbackAttribute(Type type)
        {
        }
    }
}
