// Stand-in of Unity's engine: the Android Java bridge. There is no Java VM here, so a call only logs
// itself and returns: a static object field reads as an object of its own, anything else as the default.

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        internal AndroidJavaObject()
        {
        }

        public T GetStatic<T>(string fieldName)
        {
            Debug.Log("AndroidJavaObject.GetStatic " + fieldName);
            return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject() : default(T);
        }

        public T Call<T>(string methodName, params object[] args)
        {
            Debug.Log("AndroidJavaObject.Call " + methodName);
            return default(T);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className)
        {
            Debug.Log("AndroidJavaClass " + className);
        }
    }
}
