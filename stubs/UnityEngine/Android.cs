// Stand-in for Unity's Java bridge (AndroidJavaObject, AndroidJavaClass): there is no Java VM, so
// calls return defaults, except the billing activity, whose DoPay answers like the Java side.
namespace UnityEngine
{
    public class AndroidJavaObject
    {
        private const string PayActivity = "com.velleria.iaptest.MainActivity";

        // What DoPay answers: unpaid. Only a test may set "success".
        internal static string payAnswer = "failed";

        private readonly string className;
        private readonly bool isPayInstance;

        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
        }

        private AndroidJavaObject(string className, bool isPayInstance)
        {
            this.className = className;
            this.isPayInstance = isPayInstance;
        }

        // Engine hook.
        internal static void Reset()
        {
            payAnswer = "failed";
        }

        // The Java side sends OnPay with its answer to the GameManager object on the next frame.
        public void Call(string methodName, params object[] args)
        {
            if (!isPayInstance || methodName != "DoPay")
            {
                return;
            }
            string answer = payAnswer;
            Engine.Later(1, delegate ()
            {
                GameObject target = GameObject.Find("GameManager");
                if (target != null)
                {
                    target.SendMessage("OnPay", answer);
                }
            });
        }

        public void CallStatic(string methodName, params object[] args)
        {
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            return default(T);
        }

        public T GetStatic<T>(string fieldName)
        {
            if (className == PayActivity && fieldName == "instance" && typeof(T) == typeof(AndroidJavaObject))
            {
                return (T)(object)new AndroidJavaObject(className, true);
            }
            return default(T);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }
}
