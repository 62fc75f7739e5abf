/*
 * Static helpers for the game. They keep account, audio and fight settings in small JSON files
 * through resLoad, turn second-based timestamps into DateTime values and display strings, set up
 * Unity objects by walking transform hierarchies, deep-copy objects and build item-name markup.
 * Every server-time helper starts from getTimeStamp. historyAccount.json holds both the
 * credentials and the audio flags, so each setter reads the other half back before it rewrites the
 * file.
 */
using System.Linq;
using UnityEngine;
using LitJson;
using System.Text;
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace Common
{
    public class COM
    {
        public COM()
        {            
        }

        /// <summary>
        /// Clears all three outputs first, so callers get null for any field the file lacks, or for
        /// all of them when the file cannot be loaded.
        /// </summary>
        public static void getHistoryAccount(ref string act, ref string pwd, ref string area)
        {
            act = null;
            pwd = null;
            area = null;
            JsonData data = Singleton<resLoad>.Instance.loadAccountInfo("historyAccount.json");
            if (data != null)
            {
                act = data["account"] != null ? data["account"].ToString() : null;
                pwd = data["pwd"] != null ? data["pwd"].ToString() : null;
                if (data["area"] != null)
                {
                    area = data["area"].ToString();
                }
                
            }
        }

        /// <summary>
        /// Every save builds a fresh JsonData. The audio flags are read before the account-only
        /// save drops them, and setHistoryConfig then re-reads the new account and writes all five
        /// keys back. Swapping these steps would lose the flags. If the file has no flags, both
        /// stay true.
        /// </summary>
        public static void setHistoryAccount(string act, string pwd, string area)
        {
            bool music = true, musicEffect = true;
            getHistoryConfig(ref music, ref musicEffect);
            JsonData data = new JsonData();
            data["account"] = act;
            data["pwd"] = pwd;
            data["area"] = area;
            Singleton<resLoad>.Instance.SaveJsonFile(data, "historyAccount.json");
            setHistoryConfig(music, musicEffect);
        }

        public static void setFightOptions(bool showEnemy)
        {
            JsonData data = new JsonData();
            data["showEnemy"] = showEnemy;
            Singleton<resLoad>.Instance.SaveJsonFile(data, "fightOptions.json");
        }

        /// <summary>
        /// Leaves showEnemy at the caller's value when the file or key is missing. Any stored value
        /// whose text is not "True", the .NET text of a true bool, reads as false.
        /// </summary>
        public static void getFightOptions(ref bool showEnemy)
        {
            JsonData data = Singleton<resLoad>.Instance.loadAccountInfo("fightOptions.json");
            if (data != null)
            {
                if (data.Keys.Contains("showEnemy"))
                {
                    showEnemy = data["showEnemy"].ToString() == "True" ? true : false;
                }
            }
        }
        
        /// <summary>
        /// Both keys must be present; if either is missing, neither output changes, so the caller's
        /// defaults survive.
        /// </summary>
        public static void getHistoryConfig(ref bool music, ref bool musicEffect)
        {
            JsonData data = Singleton<resLoad>.Instance.loadAccountInfo("historyAccount.json");
            if (data != null)
            {
                if (data.Keys.Contains("music") && data.Keys.Contains("musicEffect"))
                {
                    music = data["music"].ToString() == "True" ? true : false;
                    musicEffect = data["musicEffect"].ToString() == "True" ? true : false;
                }
            }
        }

        public static void setHistoryConfig(bool music, bool musicEffect)
        {
            string account = null, pwd = null, area = null;
            getHistoryAccount(ref account, ref pwd, ref area);
            JsonData data = new JsonData();
            data["account"] = account;
            data["pwd"] = pwd;
            data["area"] = area;
            data["music"] = music;
            data["musicEffect"] = musicEffect;
            Singleton<resLoad>.Instance.SaveJsonFile(data, "historyAccount.json");
        }

        /// <summary>
        /// 当前服务器时间
        /// </summary>
        /// <returns></returns>
        public static ulong getTimeStamp()
        {
            // Seconds elapsed since _startTime are truncated toward zero and added to _serverTime.
            // For example, server time 1000 recorded at 5.0 s and read at 17.8 s gives 1000 +
            // (int)12.8 = 1012.
            long timeStamp = (int)(Time.realtimeSinceStartup - Singleton<GameData>.Instance._startTime) + Singleton<GameData>.Instance._serverTime;
            return (ulong)timeStamp;
        }

        public static ulong getTickCount()
        {
            return System.Convert.ToUInt64((System.DateTime.UtcNow - new System.DateTime(1970, 1, 1, 0, 0, 0, 0)).TotalMilliseconds);
        }

        //时间 convert
        public static string ConvertLongToDateTime24(ulong d)
        {
            string strDate = string.Empty;
            DateTime dtStart = ConvertTimeToDateTime(d);
            // The span runs from the shifted timestamp to the local clock, and only its hour,
            // minute and second parts are printed, unpadded. So 1 day 2 h 5 min 3 s shows as
            // "2:5:3".
            TimeSpan toNow = System.DateTime.Now.Subtract(dtStart);

            strDate = toNow.Hours + ":" + toNow.Minutes + ":" + toNow.Seconds;

            return strDate;
        }

        public static string convertToColdDownTime(long time)
        {
            System.DateTime dt = converTimeToDateTime(time);
            return string.Format("{0:f}", dt);
        }

        public static string converTimeSpanToString(long time)
        {
            // Counts the seconds left until time by the server clock. Zero or less shows "0";
            // otherwise the text is unpadded hours:minutes:seconds, with hours not wrapped at 24,
            // so 3725 s gives "1:2:5".
            long coldTime = time - (long)getTimeStamp();
            if (coldTime <= 0)
            {
                return 0.ToString();
            }
            return coldTime / 3600 + ":" + coldTime % (3600) / 60 + ":" + coldTime % 60;			
        }

        public static DateTime converTimeToDateTime(long time)
        {
            System.DateTime time1 = new System.DateTime(1970, 1, 1);
            // A DateTime tick is 100 ns, so seconds are multiplied by 10,000,000; no hour offset
            // is added here.
            System.DateTime time2 = new System.DateTime(time1.Ticks + time * (long)10000000);
            return time2;
        }

        public static string ConverTimeToString(ulong time)
        {
            string strDate = string.Empty;
            DateTime dtStart = ConvertTimeToDateTime(time);
            // Day, hour and minute are zero-padded but the month is not, so a shifted time of 5
            // March 09:07 gives "3月05日   09:07".
            string strDay = dtStart.Day < 10 ? "0" + dtStart.Day : dtStart.Day.ToString();
            string strHour = dtStart.Hour < 10 ? "0" + dtStart.Hour : dtStart.Hour.ToString();
            string strMinute = dtStart.Minute < 10 ? "0" + dtStart.Minute : dtStart.Minute.ToString();
            strDate = dtStart.Month + "月" + strDay + "日   " + strHour + ":" + strMinute;

            return strDate;
        }

        public static System.DateTime ConvertTimeToDateTime(ulong timeStamp)
        {
            System.DateTime dtStart = new System.DateTime(1970, 1, 1, 0, 0, 0, 0); //得到1970年的时间戳
            ulong lTime = (ulong)dtStart.Ticks;
            // Same seconds-to-ticks conversion as converTimeToDateTime, done in unsigned
            // arithmetic, then a fixed eight-hour shift is added. Every helper built on this
            // method inherits that shift.
            ulong lLongTime = lTime + timeStamp * (ulong)10000000;
            System.DateTime toNow = new System.DateTime((long)lLongTime).AddHours(8);

            return toNow;
        }

        public static string offLineTime(ulong time)
        {
            if (time == 0)
            {
                return "离线";
            }
            time = COM.getTimeStamp() - time;

            ulong cout = 0;			
            // Units are tried from largest to smallest, counting a year as 360 days and a month as
            // 30 days of 86400 seconds. For example, 90000 s fails the year and month checks and
            // gives 1 day.
            if ((cout = time / 31104000ul) > 0)
            {
                return cout + "年前";
            }
            if ((cout = time / 2592000ul) > 0)
            {
                return cout + "月前";
            }
            if ((cout = time / 86400ul) > 0)
            {
                return cout + "天前";
            }
            if ((cout = time / 3600ul) > 0)
            {
                return cout + "小时前";
            }
            if ((cout = time / 60ul) > 0)
            {
                return cout + "分钟前";
            }
            if ((cout = time / 60ul) < 1)
            {
                return "刚刚";
            }
            return "未知离线";
        }

        public static System.Text.Encoding GameEncoding()
        {
            return System.Text.Encoding.GetEncoding(936); // GBK 简体中文使用936
        }

        public static void InitUiModel(GameObject go, Transform parent)
        {
            // Requires go to have at least one child. The Spine component is looked up only on
            // that first child, not on go itself, and set to loop "idle".
            SpinePlugin sp = go.transform.GetChild(0).GetComponent<SpinePlugin>();
            if (sp != null)
            {
                sp.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP, null, new string[] { "idle"}) );
            }
            go.SetActive(true);
            if (parent != null)
            {
                go.transform.SetParent(parent);
            }
            COM.SetLayer(go.transform, "Default");
            // Scale is set after SetParent, which by default keeps the world transform and would
            // otherwise adjust the local scale to fit the parent.
            go.transform.localScale = new Vector3(0.8f, 0.8f, 0);
        }

        public static void InitSceneModel(GameObject go, Transform parent)
        {
            SpinePlugin sp = go.transform.GetChild(0).GetComponent<SpinePlugin>();
            if (sp != null)
            {
                sp.play(new SPINE_PLUGIN_ANIM_INFO(SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP, null, new string[] { "idle_city" }));
            }
            go.SetActive(true);
            if (parent != null)
            {
                go.transform.SetParent(parent);
                // The gate number, cast to sbyte, becomes x, and chapter picks the y height, with
                // unlisted chapters sharing chapter 102's -2.0. Position is set only when a parent
                // is given.
                sbyte gate = (sbyte)Singleton<GameData>.Instance._roleInfo.mapId.gate;
                switch (Singleton<GameData>.Instance._roleInfo.mapId.chapter)
                {
                    case 101:
                        go.transform.localPosition = new Vector3(gate, -1.75f, -1.5f);
                        break;
                    case 102:
                        go.transform.localPosition = new Vector3(gate, -2.0f, -1.5f);
                        break;
                    case 103:
                        go.transform.localPosition = new Vector3(gate, -1.4f, -1.5f);
                        break;
                    default:
                        go.transform.localPosition = new Vector3(gate, -2.0f, -1.5f);
                        break;
                }
            }
            COM.SetLayer(go.transform, "Default");
            go.transform.localScale = new Vector3(1.0f, 1.0f, 0);
        }

        public static void InitSpine(GameObject go)
        {
            COM.SetLayer(go.transform, "Default");
            go.transform.localScale = new Vector3(1.0f, 1.0f, 0);
            go.transform.localPosition = Vector3.zero;
        }

        public static void SetLayer(Transform ts, string layer)
        {
            ts.gameObject.layer = LayerMask.NameToLayer(layer);
            for (int i = 0; i < ts.childCount; i++)
            {
                Transform child = ts.GetChild(i);
                SetLayer(child, layer);
            }
        }

        public static void SetOrder(Transform ts, int Order)
        {
            // Only objects with a Renderer get the order, but recursion still visits every child,
            // so the whole subtree ends up on one sorting order.
            Renderer sp = ts.GetComponent<Renderer>();
            if (sp != null)
            {
                sp.sortingOrder = Order;
            }

            for (int i = 0; i < ts.childCount; i++)
            {
                Transform child = ts.GetChild(i);
                SetOrder(child, Order);
            }
        }

        //深拷贝
        public static System.Object DeepCopy(object obj)
        {
            using (MemoryStream memoryStream = new MemoryStream())
            {
                System.Object target = null;
                // The graph is round-tripped through memory, so the copy shares no references with
                // obj. Every object in the graph must be serializable or Serialize throws.
                BinaryFormatter binaryFormatter = new BinaryFormatter(null, new StreamingContext(StreamingContextStates.Clone));
                binaryFormatter.Serialize(memoryStream, obj);
                memoryStream.Seek(0, SeekOrigin.Begin);
                target = binaryFormatter.Deserialize(memoryStream);
                memoryStream.Close();
                return target;
            }
        }
        public static string SliderStr(string str , string color)
        {
            // Expects text like "Get #105# now". Splitting on '#' with empty parts dropped gives
            // ["Get ", "105", " now"], and the middle part is looked up as an item ID.
            string[] des = str.Split(new string[] { "#", "#" }, StringSplitOptions.RemoveEmptyEntries);
            ushort itemID;
            if (des.Length > 1 && ushort.TryParse(des[1], out itemID))
            {
                ldbDefine.ITEM_DES item = Singleton<GameData>.Instance._ldb.getItemDes(itemID);
                if (item != null)
                {
                    return "[" + color + "]" + des[0] + "[e25929]" + item.itemName + "[-]" + (des.Length > 2 ? des[2] : string.Empty) + "[-]";
                }
            }

            // Fallback when there is no second part, it is not a ushort, or no item matches: the
            // whole string goes in one color tag.
            return "[" + color + "]" + str + "[-]";
        }
    }
}
