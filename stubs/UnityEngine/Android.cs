// Stand-in for Unity's Android bridge (AndroidJNI, AndroidJavaClass, AndroidJavaObject; Unity engine,
// not rebuilt). The only Java object behind it is the game's billing activity, a plain stand-in:
// it answers InitPayment and BuyItem through UnitySendMessage to the named GameObject. Every purchase
// is answered unpaid; only a test's own call (BillingActivity.PayNextPurchase) makes one paid.
using System;

namespace UnityEngine
{
    public static class AndroidJNI
    {
        public static int AttachCurrentThread()
        {
            return 0;
        }
    }

    public class AndroidJavaObject : IDisposable
    {
        protected readonly string className;

        public AndroidJavaObject(string className)
        {
            this.className = className;
        }

        public virtual void Call(string methodName, params object[] args)
        {
            Debug.LogWarning("AndroidJavaObject stand-in: " + className + " has no method " + methodName);
        }

        /// <summary>UnityPlayer.currentActivity is the billing activity stand-in.</summary>
        public T GetStatic<T>(string fieldName)
        {
            return fieldName == "currentActivity" ? (T)(object)BillingActivity.current : default(T);
        }

        public IntPtr GetRawClass()
        {
            return new IntPtr(className.GetHashCode() & 0x7fffffff);
        }

        public IntPtr GetRawObject()
        {
            return new IntPtr(GetHashCode());
        }

        public void Dispose()
        {
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }

    /// <summary>The billing activity (Java side of in-app purchase): answers unpaid.</summary>
    public class BillingActivity : AndroidJavaObject
    {
        internal static readonly BillingActivity current = new BillingActivity();
        static bool payNext;

        BillingActivity() : base("com.unity3d.player.UnityPlayerActivity")
        {
        }

        /// <summary>For tests only: the next BuyItem is answered paid.</summary>
        public static void PayNextPurchase()
        {
            payNext = true;
        }

        public override void Call(string methodName, params object[] args)
        {
            if (methodName == "InitPayment")
            {
                UnitySendMessage("InAppBillingBinding", "InAppInitFinish", "0");
            }
            else if (methodName == "BuyItem" && payNext)
            {
                payNext = false;
                UnitySendMessage("InAppBillingBinding", "InAppPurcharseFinish", (string)args[0]);
            }
            else if (methodName == "BuyItem")
            {
                Debug.Log("Billing stand-in: " + args[0] + " was not paid");
            }
            else
            {
                base.Call(methodName, args);
            }
        }

        /// <summary>As a native plug-in's message: delivered to the named object on the next frame.</summary>
        static void UnitySendMessage(string objectName, string methodName, string message)
        {
            Engine.nextFrame.Add(() =>
            {
                GameObject target = GameObject.Find(objectName);
                if (target != null) target.SendMessage(methodName, message);
            });
        }
    }
}
