// Stand-in for Unity's RequireComponent attribute: GameObject.AddComponent adds the named script first.
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponentAttribute : Attribute
    {
        public Type requiredComponent;

        public RequireComponentAttribute(Type requiredComponent)
        {
            this.requiredComponent = requiredComponent;
        }
    }
}
