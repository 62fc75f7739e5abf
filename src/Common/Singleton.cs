/*
 * Two lazy singleton bases. Singleton creates a plain object with new T() the first time Instance
 * is read. DDOLSingleton adds T as a component to one persistent GameObject, found or created by
 * name and shared by every such type. comStart is built on the latter and updates quiz timing
 * flags each frame.
 */
using System;
using System.Runtime.Serialization.Formatters.Binary;
using Common;
using UnityEngine;

namespace Common
{
    public class Singleton<T> : IDisposable where T : class, new ()
    {
        private static T _instance = null;

        protected Singleton ()
        {
            // Init is virtual and called from the base constructor, so an override runs before the
            // derived constructor body.
            Init();
        }

        public static T Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new T();
                }
                return _instance;
            }
        }

        public virtual void Init() { }
        public virtual void Dispose() { }
    }
    
    public class DDOLSingleton<T> : MonoBehaviour where T :DDOLSingleton<T>
    {
        static T _instace = null;

        public DDOLSingleton()
        {
            Init();
        }

        public static T Instance
        {
            get
            {
                if (_instace == null)
                {
                    // Every DDOLSingleton type attaches to this one object, and DontDestroyOnLoad
                    // keeps it across scene loads.
                    GameObject sin = GameObject.Find("DDOLGameObject");
                    if (sin == null)
                    {
                        sin = new GameObject("DDOLGameObject");
                        GameObject.DontDestroyOnLoad(sin);
                    }
                    _instace = sin.AddComponent<T>();
                }
                return _instace;
            }
        }

        void OnApplicationQuit()
        {
            if (_instace != null)
            {
                // Destroys the shared object, and with it every component on it, then clears the
                // reference.
                GameObject.DestroyImmediate(_instace.gameObject);
            }
            _instace = null;
        }

        public virtual void Init() { }
    }

    public class comStart: DDOLSingleton<comStart>
    {
        public static int resend_time = 20;//重发时间个数一般用5s,配合wwwPlus 4次
        public static float totalTime = 0;
        System.DateTime dt;
        public static System.TimeSpan ts;
        public static bool question = false;//是不是问答时间
        public static bool begin = false;//是不是题目开始
        public static bool over = false;//是不是题目结束
        public static bool questionEnd = true;//小问答是不是结束了
        public static DateTime begintime;
        public static DateTime endtime;

        void Update()
        {       
            if (question && questionEnd)
            {
                dt = COM.ConvertTimeToDateTime(COM.getTimeStamp());
                ts = new TimeSpan(dt.Hour, dt.Minute, dt.Second);
                // Only the time of day from the shifted server time is compared, so the dates in
                // begintime and endtime are ignored. With begintime 20:00:00 and a current time of
                // 20:00:05, begin becomes true, and over turns true once the time reaches endtime.
                begin = TimeSpan.Compare(ts, new TimeSpan(begintime.Hour, begintime.Minute, begintime.Second)) > -1 ? true : false;
                over = TimeSpan.Compare(ts, new TimeSpan(endtime.Hour, endtime.Minute, endtime.Second)) >= 0 ? true : false;
                totalTime += Time.deltaTime;
            }
        }
    }
}
