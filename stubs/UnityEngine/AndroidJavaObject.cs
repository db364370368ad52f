// Stand-in for Unity's AndroidJavaObject bridge: each call goes on to the C# stand-in, in stubs/, of the Java
// class of that full name (com.dorteza.PaymentSdkV2.PaymentJoy, com.unity3d.player.UnityPlayer).
using System;
using System.Reflection;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        protected Type javaClass;

        /// <summary>
        /// A Java object that has no stand-in class, such as the activity.
        /// </summary>
        internal AndroidJavaObject()
        {
        }

        public void CallStatic(string methodName, params object[] args)
        {
            Invoke(methodName, BindingFlags.InvokeMethod, args);
        }

        public ReturnType CallStatic<ReturnType>(string methodName, params object[] args)
        {
            return (ReturnType)Invoke(methodName, BindingFlags.InvokeMethod, args);
        }

        public FieldType GetStatic<FieldType>(string fieldName)
        {
            return (FieldType)Invoke(fieldName, BindingFlags.GetField, null);
        }

        private object Invoke(string name, BindingFlags how, object[] args)
        {
            return javaClass.InvokeMember(name, how | BindingFlags.Public | BindingFlags.Static | BindingFlags.DoNotWrapExceptions, null, null, args);
        }

        public void Dispose()
        {
        }
    }
}
