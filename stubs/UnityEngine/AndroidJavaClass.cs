// Stand-in for Unity's AndroidJavaClass: a Java class reached through its C# stand-in in stubs/.
using System;

namespace UnityEngine
{
    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className)
        {
            javaClass = typeof(AndroidJavaClass).Assembly.GetType(className);
            if (javaClass == null)
            {
                throw new Exception("java.lang.ClassNotFoundException: " + className);
            }
        }
    }
}
