// Stand-in of Unity's engine: the Android Java bridge. There is no Java VM here, so every call throws,
// as Unity's does off Android.
using System;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        internal AndroidJavaObject()
        {
        }

        public T GetStatic<T>(string fieldName)
        {
            throw new Exception("AndroidJavaObject.GetStatic " + fieldName + ": no Java VM outside Android");
        }

        public T Call<T>(string methodName, params object[] args)
        {
            throw new Exception("AndroidJavaObject.Call " + methodName + ": no Java VM outside Android");
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className)
        {
            throw new Exception("AndroidJavaClass " + className + ": no Java VM outside Android");
        }
    }
}
