// Stands in for Unity's Android bridge and the app's Android activity behind it (adverts and
// analytics). Each call to the activity is only logged; no reward video is ever loaded, and
// nothing here grants a reward: that is what the Android side sends with UnitySendMessage.
using System.Linq;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        public AndroidJavaObject(string className)
        {
        }

        public void Call(string methodName, params object[] args)
        {
            Debug.Log($"{methodName}({string.Join(", ", args.Select(arg => arg?.ToString()))})");
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            Call(methodName, args);
            return default(T);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }

        /// <summary>
        /// currentActivity is the app's activity.
        /// </summary>
        public T GetStatic<T>(string fieldName) where T : AndroidJavaObject
        {
            return fieldName == "currentActivity" ? new AndroidJavaObject("currentActivity") as T : null;
        }
    }
}
