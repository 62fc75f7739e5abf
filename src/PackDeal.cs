/*
 * Receives network packets and routes each to a handler, drives Spine skeleton animations through
 * queued or looping sequences, and lays out chat text with inline icons and level-based formulas.
 * PackDeal polls the socket singleton once per frame and reads a 7-byte header. It then either
 * consumes a one-shot callback registered for that message name or calls the same-named public
 * method on deal_recv by reflection. SpinePlugin keeps the current SPINE_PLUGIN_ANIM_INFO,
 * advances through its names from the track-complete event, and reports each finished name to its
 * callback one frame later. ChatString first splits text into width-limited lines, then replaces
 * each '#' plus three digits with blank space and records the icon's id, line and x offset in an
 * ICON_POS.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using System.Reflection;

public class PackDeal : Common.DDOLSingleton<PackDeal> {
    /// <summary>
    /// Single deal_recv instance that every reflected handler is invoked on and that every callback
    /// receives, so any state kept in it is shared by both dispatch paths.
    /// </summary>
    deal_recv _dealrecv = new deal_recv ();
    Type _classType = typeof(deal_recv);
    /// <summary>
    /// Cache of reflection lookups by message name. Misses are stored as null too, so an unknown
    /// message is looked up only once but is logged every time it arrives.
    /// </summary>
    Dictionary<string, MethodInfo> _dFnRecv = new Dictionary<string, MethodInfo> ();
    /// <summary>
    /// One-shot callbacks per message name, queued in registration order. Each matching packet
    /// consumes the oldest one, and while any remain for a name, deal_recv is bypassed for that
    /// name.
    /// </summary>
    Dictionary<string, List<Action< uint,ParsePack,deal_recv>>> _dCallBackRecv = new Dictionary<string, List<Action<uint,ParsePack,deal_recv>>> ();

    /// <summary>
    /// Calls getRecvPack once per frame, so at most one packet is dispatched per frame; null means
    /// nothing is waiting.
    /// </summary>
    private void Update () {
        byte[] pk_byte = Common.DDOLSingleton<socket>.Instance.getRecvPack ();
        if (pk_byte == null) {
            return;
        }

        ParsePack pk = new ParsePack (pk_byte);

        notify_pack (pk);
    }

    /// <summary>
    /// Registers cb to run once for the next packet named funcName, e.g. "fn_0x12_0x03". Several
    /// registrations for one name are served one per packet, oldest first.
    /// </summary>
    public void setRecvCb (string funcName, Action< uint, ParsePack,deal_recv> cb) {
        if (_dCallBackRecv.ContainsKey (funcName)) {
            _dCallBackRecv [funcName].Add (cb);
        } else {
            List<Action< uint, ParsePack,deal_recv>> ls = new List<Action<uint, ParsePack,deal_recv>> ();
            ls.Add (cb);
            _dCallBackRecv.Add (funcName, ls);
        }
    }

    /// <summary>
    /// Drops every pending one-shot callback, so later packets fall through to the reflected
    /// deal_recv handlers.
    /// </summary>
    public void clearAllCb () {
        _dCallBackRecv.Clear ();
    }

    /// <summary>
    /// Reads the header in order: 4-byte total length, 2-byte module id, 1-byte function id. The
    /// callback or handler then receives this same ParsePack after those three reads.
    /// </summary>
    void notify_pack (ParsePack pk) {
        uint uLen = pk.getInt ();
        ushort modeId = pk.getShort ();
        byte fnId = pk.getByte ();
        // Key for the waiting indicator: module 0x12 and function 0x03 give 18 * 100 + 3 = 1803.
        // The indicator is closed before dispatch, whichever path follows.
        uint key = modeId * 100u + fnId;
        /// 关闭 waiting
        Common.Singleton<showWaiting>.Instance.close (key);
        // Builds the name that handlers are found by: module 0x12 and function 0x03 give
        // "fn_0x12_0x03". X2 pads to at least two uppercase hex digits, so a module id above 0xFF
        // prints all its digits, e.g. 0x1A2B gives "fn_0x1A2B_0x03".
        string funcName = "fn_0x" + modeId.ToString ("X2") + "_0x" + fnId.ToString ("X2");
        // Removes the 7 header bytes so the length passed on is the body size; a declared length
        // of 19 leaves 12.
        uLen = uLen - 4 - 2 - 1;
        if (_dCallBackRecv.ContainsKey (funcName)) {
            // An empty list dispatches nothing at all, not even to deal_recv, and the empty entry
            // stays.
            if (_dCallBackRecv [funcName].Count == 0) {
                return;
            }
            // The callback runs before it is removed, so one registered from inside it for the
            // same name is queued behind those already waiting.
            _dCallBackRecv [funcName][0] (uLen, pk, _dealrecv);
            _dCallBackRecv [funcName].RemoveAt (0);
            if (_dCallBackRecv [funcName].Count == 0) {
                // Removing the empty list lets the next packet of this name reach deal_recv.
                _dCallBackRecv.Remove (funcName);
            }
        } else {
            MethodInfo fn;
            if (_dFnRecv.ContainsKey (funcName)) {
                fn = _dFnRecv [funcName];
            } else {
                // Type.GetMethod(string) finds only public methods, so a handler must be public on
                // deal_recv. The result, found or null, is cached.
                fn = _classType.GetMethod (funcName);
                _dFnRecv.Add (funcName, fn);
            }
            if (fn != null) {
                // The handler receives the body length computed above.
                object[] parameters = new object[]{ pk, uLen };
                // A handler's parameters must be a ParsePack followed by a uint, matching the
                // array order.
                fn.Invoke (_dealrecv, parameters);
            } else {
                // Only logs; the packet is otherwise discarded.
                UnityEngine.Debug.LogError ("error: not find recvFunction ->" + funcName);
            }
        }
    }
}






/// <summary>
/// One play request for SpinePlugin: the names to play in order, how to continue after each
/// completes, and a callback given each finished name. _playIndex is the entry SpinePlugin is
/// currently on.
/// </summary>
public class SPINE_PLUGIN_ANIM_INFO {
    /// <summary>
    /// NONE plays each name once in order, LOOP repeats the current entry, and LOOPLAST jumps to
    /// the last entry and repeats it; the exact stepping is in SpinePlugin.onEndEvent.
    /// </summary>
    public enum LOOP_TYPE : int {
        NONE,
        LOOP,
        LOOPLAST,
    }
    public int _playIndex;
    public List<string> _lsAnimNames = new List<string> ();
    public LOOP_TYPE _lpType;
    public Action<string> _cb_playend;

    public SPINE_PLUGIN_ANIM_INFO () {
    }

    // Object-initializer names for the same settings.
    public LOOP_TYPE loop { get { return _lpType; } set { _lpType = value; } }
    public Action<string> callback { get { return _cb_playend; } set { _cb_playend = value; } }
    /// <summary>
    /// The getter returns a new array, so changing it leaves the list alone; the setter replaces
    /// the list with a copy of value.
    /// </summary>
    public string[] anim_set { get { return _lsAnimNames.ToArray (); } set { _lsAnimNames = new List<string> (value); } }

    /// <summary>
    /// Names are appended in argument order and _playIndex starts at 0.
    /// </summary>
    public SPINE_PLUGIN_ANIM_INFO (LOOP_TYPE lpType, Action<string> cb, params string[] animNames) {
        _lpType = lpType;
        _cb_playend = cb;
        for (int i = 0; i < animNames.Length; i++) {
            _lsAnimNames.Add (animNames [i]);
        }
    }
}

/// <summary>
/// Drives the SkeletonAnimation on the same GameObject: sequences on track 0, skin, tint, sort
/// order and bone-driven weapon effects.
/// </summary>
public class SpinePlugin : MonoBehaviour {
    /// <summary>
    /// Current play request. While it is null, completion events do nothing.
    /// </summary>
    private SPINE_PLUGIN_ANIM_INFO _ai;

    /// <summary>
    /// Re-fetched by most methods before use; playAnim and isHaveAnimName rely on it having been
    /// set by play or another caller.
    /// </summary>
    private Spine.Unity.SkeletonAnimation _sa;

    /// <summary>
    /// Raised by onEvent for Spine events named att_ev and att_sound respectively.
    /// </summary>
    public Action onAttackEvent;
    public Action onSoundEvent;

    void Update () {
    }

    /// <summary>
    /// Every name is validated before anything changes, so one unknown name logs an error and
    /// leaves the current sequence playing.
    /// </summary>
    public void play (SPINE_PLUGIN_ANIM_INFO ai) {
        // Fetched first because isHaveAnimName below reads _sa.
        _sa = gameObject.GetComponent<Spine.Unity.SkeletonAnimation> ();
        if (_sa == null) {
            Debug.LogError ("error: 动画文件错误,不存在SkeletonAnimation");
            return;
        }
        // 不存在的动画
        bool isPlayLast = false;
        for (int i = 0; i < ai._lsAnimNames.Count; i++) {
            if (!isHaveAnimName (ai._lsAnimNames [i])) {
                Debug.LogError ("error: 不存在的动画名字,无法播放. anims:" + ai._lsAnimNames [i]);
                return;
            }
            // Notes whether the animation now on the skeleton also appears in the new request;
            // only then is the previous request's callback skipped.
            if ((_ai != null) && (_sa.AnimationName == ai._lsAnimNames [i])) {
                isPlayLast = true;
            }
        }


        if ((_ai != null) && (!isPlayLast)) {
            // The previous request is being replaced, so its callback receives the name that was
            // playing. It is called one frame later through notice_end, run on the comStart
            // singleton.
            Common.DDOLSingleton<Common.comStart>.Instance.StartCoroutine (notice_end (_sa.AnimationName, _ai._cb_playend));
        }
        _ai = ai;
        // Playback always starts at entry 0; after that, onEndEvent drives progress through
        // _playIndex.
        Common.DDOLSingleton<Common.comStart>.Instance.StartCoroutine (playAnim (_ai._lsAnimNames [0]));

    }

    /// <summary>
    /// Plays ai with animNames appended to its names.
    /// </summary>
    public void play (SPINE_PLUGIN_ANIM_INFO ai, string[] animNames) {
        // Appends into ai's own list, so the caller's object keeps the extra names afterwards.
        ai._lsAnimNames.AddRange (animNames);
        play (ai);
    }

    /// <summary>
    /// Clears all tracks without touching _ai or calling its callback.
    /// </summary>
    public void stop () {
        Spine.Unity.SkeletonAnimation sa = gameObject.GetComponent<Spine.Unity.SkeletonAnimation> ();
        sa.state.ClearTracks ();
    }

    public void SetSkin (string skinName) {

        _sa = gameObject.GetComponent<Spine.Unity.SkeletonAnimation> ();
        // An unknown skin name is ignored and the current skin stays.
        var skin = _sa.Skeleton.Data.FindSkin (skinName);
        if (skin != null) {

            _sa.Skeleton.SetSkin (skin);
        }
    }



    /// <summary>
    /// Returns the Height stored in the skeleton data, not a size measured from the current pose.
    /// </summary>
    public float GetHight () {
        var sa = gameObject.GetComponent<Spine.Unity.SkeletonAnimation> ();
        return sa.Skeleton.Data.Height;
    }

    /// <summary>
    /// Returns 0 for a name the skeleton doesn't have, the same value a zero-length animation
    /// gives.
    /// </summary>
    public float GetAnimDuration (string aminName) {
        float duration = 0;
        var sa = gameObject.GetComponent<Spine.Unity.SkeletonAnimation> ();
        var anim = sa.Skeleton.Data.FindAnimation (aminName);
        if (anim != null) {
            duration = anim.Duration;
        }
        return duration;
    }

    // 便利模型骨骼节点
    public Spine.Unity.SkeletonUtilityBone getBone (string name) {
        // Adds a SkeletonUtility on first use and spawns its bone GameObjects in Follow mode once,
        // while it has no bone root yet; later calls reuse them.
        Spine.Unity.SkeletonUtility su = gameObject.GetComponent<Spine.Unity.SkeletonUtility> ();
        if (su == null) {
            su = gameObject.AddComponent<Spine.Unity.SkeletonUtility> ();
        }
        if (su.boneRoot == null) {
            su.SpawnHierarchy (Spine.Unity.SkeletonUtilityBone.Mode.Follow, true, true, true);
        }
        // Linear search by GameObject name; returns null when no bone has that name.
        for (int i = 0; i < su.utilityBones.Count; i++) {
            Spine.Unity.SkeletonUtilityBone sub = su.utilityBones [i];
            if (name == sub.gameObject.name) {
                return sub;
            }
        }
        return null;
    }

    // index 0:normal 1:favorr 2:hatred
    public void setWeaponEffect (byte index) {
        // All four bones must exist, since each result is used below without a null check.
        Spine.Unity.SkeletonUtilityBone sub_t1 = getBone ("T1");
        Spine.Unity.SkeletonUtilityBone sub_t2 = getBone ("T2");
        Spine.Unity.SkeletonUtilityBone sub_g1 = getBone ("G1");
        Spine.Unity.SkeletonUtilityBone sub_g2 = getBone ("G2");

        // Override mode lets the GameObject transform drive the skeleton bone, so the scales set
        // below take effect on it.
        sub_t1.mode = Spine.Unity.SkeletonUtilityBone.Mode.Override;
        sub_t2.mode = Spine.Unity.SkeletonUtilityBone.Mode.Override;
        sub_g1.mode = Spine.Unity.SkeletonUtilityBone.Mode.Override;
        sub_g2.mode = Spine.Unity.SkeletonUtilityBone.Mode.Override;

        // Scale zero hides and one shows: 0 hides all four, 1 shows only T1 and T2, and any other
        // value, not just 2, shows only G1 and G2.
        if (index == 0) {
            sub_t1.transform.localScale = Vector3.zero;
            sub_t2.transform.localScale = Vector3.zero;
            sub_g1.transform.localScale = Vector3.zero;
            sub_g2.transform.localScale = Vector3.zero;
        } else if (index == 1) {
            sub_t1.transform.localScale = Vector3.one;
            sub_t2.transform.localScale = Vector3.one;
            sub_g1.transform.localScale = Vector3.zero;
            sub_g2.transform.localScale = Vector3.zero;
        } else {
            sub_t1.transform.localScale = Vector3.zero;
            sub_t2.transform.localScale = Vector3.zero;
            sub_g1.transform.localScale = Vector3.one;
            sub_g2.transform.localScale = Vector3.one;
        }
    }

    public void setColor (Color clr) {
        var sa = gameObject.GetComponent<Spine.Unity.SkeletonAnimation> ();
        // Copies all four channels into the skeleton-wide tint; setAlpha changes only A.
        sa.Skeleton.R = clr.r;
        sa.Skeleton.G = clr.g;
        sa.Skeleton.B = clr.b;
        sa.Skeleton.A = clr.a;
    }

    public void setAlpha (float a) {
        var sa = gameObject.GetComponent<Spine.Unity.SkeletonAnimation> ();
        sa.Skeleton.A = a;
    }

    /// <summary>
    /// 設置層級
    /// </summary>
    public void SetSortOrder (int order) {
        // With no Renderer on this object the call does nothing, and GetSortingOrder then returns
        // 0.
        var rr = transform.GetComponent<Renderer> ();
        if (null != rr) {
            rr.sortingOrder = order;
        }
    }
    public int GetSortingOrder () {
        var rr = transform.GetComponent<Renderer> ();
        if (null != rr) {
            return rr.sortingOrder;
        }
        return 0;
    }

    public string getLastAnimName () {
        _sa = gameObject.GetComponent<Spine.Unity.SkeletonAnimation> ();
        if (_sa == null) {
            _sa = gameObject.GetComponent<Spine.Unity.SkeletonAnimation> ();
        }
        return _sa.AnimationName;
    }


    /// <summary>
    /// Replaces whatever is on track 0 with name, played once. Looping comes from onEndEvent
    /// starting this again, not from Spine's loop flag. StartCoroutine runs this body up to the
    /// yield at once, so the animation is set in the same frame.
    /// </summary>
    IEnumerator playAnim (string name) {
        // 存在待播动画
        if (_sa.state.Tracks.Count != 0) {
            _sa.state.ClearTrack (0);
        }
        Spine.TrackEntry te = _sa.state.SetAnimation (0, name, false);
        // The handlers are attached to this entry only; onEndEvent detaches its own on completion.
        te.Event += onEvent;
        te.Complete += onEndEvent;
        yield return null;
    }

    /// <summary>
    /// Matches on the event's string form. Any other name is ignored, and a null action is skipped.
    /// </summary>
    void onEvent (Spine.TrackEntry trackEntry, Spine.Event e) {
        switch (e.ToString ()) {
        case "att_ev":
            if (onAttackEvent != null) {
                onAttackEvent ();
            }
            break;
        case "att_sound":
            if (onSoundEvent != null) {
                onSoundEvent ();
            }
            break;
        default:
            break;
        }
    }

    void onEndEvent (Spine.TrackEntry trackEntry) {
        // Detached first so this entry reports completion only once.
        trackEntry.Complete -= onEndEvent;

        if (_ai != null) {
            // Ignores completion of an entry that is not the current one, such as a track started
            // for an earlier request.
            if (trackEntry.Animation.Name != _ai._lsAnimNames [_ai._playIndex]) {
                return;
            }
            // Every completed entry reports its name one frame later, and the next entry starts
            // right away.
            StartCoroutine (notice_end (trackEntry.Animation.Name, _ai._cb_playend));
            if (_ai._lpType == SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOP) {
                StartCoroutine (playAnim (_ai._lsAnimNames [_ai._playIndex]));
            } else if (_ai._lpType == SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.NONE) {
                // NONE: with names [a, b], a plays and then b; after b completes, _ai is cleared
                // and nothing more starts.
                if (_ai._lsAnimNames.Count > _ai._playIndex + 1) {
                    _ai._playIndex++;
                    StartCoroutine (playAnim (_ai._lsAnimNames [_ai._playIndex]));
                } else {
                    _ai = null;
                }
            } else if (_ai._lpType == SPINE_PLUGIN_ANIM_INFO.LOOP_TYPE.LOOPLAST) {
                // LOOPLAST: with names [a, b, c] and _playIndex 0, the first completion sets
                // _playIndex to 2 and plays c, so b is passed over. From then on, c repeats on
                // every completion.
                if (_ai._lsAnimNames.Count - 1 >= _ai._playIndex) {
                    _ai._playIndex = _ai._lsAnimNames.Count - 1;
                } else {
                    _ai._playIndex++;
                }
                StartCoroutine (playAnim (_ai._lsAnimNames [_ai._playIndex]));
            } else {
                _ai = null;
            }
        }
    }

    /// <summary>
    /// Detaches itself, reports the current entry to the callback one frame later, and clears the
    /// request whether or not one was set.
    /// </summary>
    void OnStopEvent (Spine.TrackEntry trackEntry) {
        trackEntry.End -= OnStopEvent;
        if (_ai != null) {
            StartCoroutine (notice_end (_ai._lsAnimNames [_ai._playIndex], _ai._cb_playend));
        }
        _ai = null;
    }

    /// <summary>
    /// 是否有指定名称的动画
    /// </summary>
    /// <param name="animName">Anim name.</param>
    private bool isHaveAnimName (string animName) {
        // Needs _sa set. Looks the name up in the skeleton data, not among the animations
        // currently playing.
        if (_sa.Skeleton.Data.FindAnimation (animName) == null) {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Waits one frame, then calls cb with name; a null cb ends at once. Because of the wait, the
    /// caller of play or the completion handler has already returned when cb runs.
    /// </summary>
    IEnumerator notice_end (string name, Action<string> cb) {
        if (cb != null) {
            yield return null;
            cb.Invoke (name);
        }
    }
}


/***
 * 聊天消息 公用类
 * 文本里面可以显示图标
 * **/

public class ChatString {
    /// <summary>
    /// Number of digits after '#' in an icon token, so "#012" is one icon with id 12 and spans four
    /// characters.
    /// </summary>
    public const int numSize = 3;

    #region Promotion
    /// <summary>
    /// One operand of a formula block: v is its value and f the code of the operator after it (1 *,
    /// 2 /, 3 +, 4 -, 0 for the last operand).
    /// </summary>
    private struct Expression {
        public float v;
        public int f;
    }
    #endregion

    #region field
    /// <summary>
    /// Delimiters of a formula block in ParseMathStr text, and the keyword replaced by the level.
    /// Matching is case-insensitive because blocks are lower-cased first.
    /// </summary>
    private const string KEY_BEGIN = "{";
    private const string KEY_END = "}";
    private const string KEY_LV = "lv";
    #endregion

     /// <summary>
     /// Splits test into lines no wider than LineWidth, then puts space in place of each icon token
     /// and records the icon's id, line index and x offset. labelStr joins all lines, each but the
     /// last ending in \r\n, and totalLine holds the line count as a byte.
     /// </summary>
     public static ICON_POS parseStringToFinish (Font font, string test, int LineWidth, float imgWidth, int fontSize, string space) {
        ICON_POS icon_pos = new ICON_POS ();
        /// 转成多行 每一行内容
        List<string> lsMultiLine_string = parseStringToMultiLine (font, test, LineWidth, imgWidth, fontSize);
        icon_pos.totalLine = (byte)lsMultiLine_string.Count;
        /// 转换成 文字加图片  的每一行排列
        for (int i = 0; i < lsMultiLine_string.Count; i++) {
            ICON_POS ip = getLineString (font, lsMultiLine_string [i], i, imgWidth, fontSize,space);
            icon_pos.labelStr += ip.labelStr;
            icon_pos.lsIconPos.AddRange (ip.lsIconPos);
        }
        return icon_pos;
    }

    /// <summary>
    /// get the icon position in the damn line string
    /// </summary>
    private static ICON_POS getLineString (Font font, string test, int line, float imgWidth, int fontSize, string space) {
        /// icon's position in the line
        ICON_POS icon_pos = new ICON_POS ();
        /// 解析包含#字符的字符串  # + xxx ,xxx==> icon的id
        /// iconinfo 内容是 icon和文本的交错排列的.
        List<ICON_INFO> ilsIconInfo = parseStringToResId (font, test, imgWidth, fontSize);
        /// get string with spaces and icon's positions
        /// lsIconInfo is something like : text + icon + text + icon....
        for (int i = 0; i < ilsIconInfo.Count; i++) {
            ICON_INFO ii = ilsIconInfo [i];
            icon_pos.labelStr += ii.text;
            // id 0 marks the line's plain trailing text, and also a "#000" token, which is
            // therefore dropped from the label with no icon.
            if (ii.id != 0) {
                /// the icon position is like an empty text
                icon_pos.labelStr += space;
                ICON_POS.tagICON_POS icon;
                icon.id = ii.id;
                icon.line = line;
                icon.offset = ii.offset;
                /// 多行的一起加到一起
                icon_pos.lsIconPos.Add (icon);
            }
        }
        return icon_pos;
    }

    // is in lineWid
    // swidth<lineWid<(swidth+charwidth)
    // pos=false
    // parse多少个字符? 无需计算. 直接有错误时,删除结尾即可

    // n:<lineWidth *n]
    ///	判断原理: 文本长度=charLength*Nums+(ImgWidth*ImgNums) 完美状态2行排列
    /// 先知道有多少行.再计算每一行需要的图片大小
    /// <param name="LineWidth">Line width.</param>
    private static List<string> parseStringToMultiLine (Font font, string test, int LineWidth, float imgWidth, int fontSize) {
        /// 拆分成 多少行 一行有多少宽
        List<string> lsMultiLine_string = new List<string> ();
        string tmp_str = string.Empty;
        float lineWid = 0;
        // Walks test once, measuring each piece and breaking when it would overflow a non-empty
        // line. A break appends "\r\n", starts a new line and steps i back, so the same piece is
        // measured again on the fresh line.
        for (int i = 0; i < test.Length; i++) {
            string s = test [i] + string.Empty;
            // Any '#' with at least three characters after it counts as an imgWidth-wide icon here
            // and is kept whole, whether or not those characters are digits.
            if (s == "#" && i + numSize + 1 <= test.Length) {
                //#256
                /// 整行加上 一个#字符
                if (lineWid > 0 && lineWid + imgWidth > LineWidth) {
                    tmp_str += "\r\n";
                    lsMultiLine_string.Add (tmp_str);
                    tmp_str = string.Empty;
                    lineWid = 0;
                    i--;
                    continue;
                }
                lineWid += imgWidth;
                tmp_str += test.Substring (i, numSize + 1);
                i += numSize;

            } else if (s == "[") {
                // A '[' with a later ']' is copied through to that ']' and adds no width; a '['
                // with no ']' after it is measured like any other character.
                int newIndex = test.IndexOf ("]", i);
                if (newIndex == -1) {
                    /// 本行剩下最后的 [ 字符
                    float fWidth = getFontWidth (font, s, fontSize);
                    if (lineWid > 0 && (lineWid + fWidth) > LineWidth) {
                        ///<满足条件 返回字符串>
                        tmp_str += "\r\n";
                        lsMultiLine_string.Add (tmp_str);
                        tmp_str = string.Empty;
                        lineWid = 0;
                        i--;
                        continue;
                    }
                    lineWid += fWidth;
                    tmp_str += s;
                } else {
                    /// 读取调 [ 后面出现的 ] 字符
                    string tmp = test.Substring (i, newIndex - i + 1);
                    tmp_str += tmp;
                    i = newIndex;
                }
            } else {
                // With LineWidth 100, characters 10 wide and imgWidth 30, "abcdefgh#001" fills 80
                // with the letters; 80 + 30 > 100 forces a break, giving "abcdefgh\r\n" and
                // "#001".
                float fWidth = getFontWidth (font, s, fontSize);
                if (lineWid > 0 && (lineWid + fWidth) > LineWidth) {
                    ///<满足条件 返回字符串>
                    tmp_str += "\r\n";
                    lsMultiLine_string.Add (tmp_str);
                    tmp_str = string.Empty;
                    lineWid = 0;
                    i--;
                    continue;
                }
                lineWid += fWidth;
                tmp_str += s;
            }
            // A piece placed on an empty line can still exceed LineWidth by itself; the line is
            // then closed right after it.
            if (lineWid > LineWidth) {
                tmp_str += "\r\n";
                lsMultiLine_string.Add (tmp_str);
                tmp_str = string.Empty;
                lineWid = 0;
            }
        }
        // The last line is always added, even when empty, so the result has at least one entry.
        lsMultiLine_string.Add (tmp_str);
        return lsMultiLine_string;
    }
    /// 返回 字符串和音符序列的列表
    /// <summary>
    /// 解析包含#字符的字符串  # + xxx ,xxx==> icon的id
    /// </summary>
    private static List<ICON_INFO> parseStringToResId (Font font, string test , float imgWidth, int fontSize) {
        /// 解析字符串 结尾格式 #xxx
        /// icon 出现前的 text
        List<ICON_INFO> ls = new List<ICON_INFO> ();
        // Splits the line at each '#' whose next three characters parse as an unsigned number.
        // Each entry holds the text before the token, the icon id and its offset; a final entry
        // holds the remaining text with id 0.
        int start = 0;
        int index = 0;
        int searchPos = 0;
        while (true) {
            ICON_INFO fi = new ICON_INFO ();
            index = test.IndexOf ("#", searchPos);
            if ((index != -1) && (index + numSize + 1 <= test.Length)) {
                bool ret = System.UInt32.TryParse (test.Substring ((index + 1), numSize), out fi.id);
                if (ret) {
                    /// 找到一个
                    /// # this is
                    fi.text = test.Substring (start, index + (1 + numSize) - start);     /// 取出字符串
                    fi.text = fi.text.Remove (fi.text.LastIndexOf ("#"));                    /// 去掉#字符
                    // Offset is the width of this entry's text plus all earlier entries' text,
                    // plus one imgWidth per earlier icon. With characters 10 wide and imgWidth 30,
                    // "ab#001c#002" gives 20 for id 1 and 20 + 30 + 10 = 60 for id 2.
                    float offset = getFontWidth (font, fi.text, fontSize);
                    /// 知道了前面一个
                    /// 要找前面include几个图标
                    offset += getAllIconInfoWidth (font, ls, imgWidth, fontSize);
                    fi.offset = offset;
                    ls.Add (fi);
                    start = index + numSize + 1;
                    searchPos = start;

                } else {
                    // Not a number: the search resumes after the '#' and skips a following run of
                    // digits, so "#1a2" stays in the text.
                    searchPos = index + 1;
                    while ((searchPos < test.Length) && (test [searchPos] >= '0') && (test [searchPos] <= '9')) {
                        searchPos++;
                    }
                }
            } else {
                // No usable '#' is left, including one with fewer than three characters after it;
                // the rest of the text becomes the last entry with id 0.
                fi.id = 0;
                fi.offset = 0;
                fi.text = test.Substring (start);
                ls.Add (fi);
                break;
            }
        }
        return ls;
    }

    /// <summary>
    /// Total width of the entries already collected: their text widths plus imgWidth for each entry
    /// that is an icon.
    /// </summary>
    private static float getAllIconInfoWidth (Font font, List<ICON_INFO> lsIcon, float imgWidth, int fontSiz) {
        /// info包括 text 和多个icon
        float totalWid = 0;
        for (int i = 0; i < lsIcon.Count; i++) {
            totalWid += getFontWidth (font, lsIcon [i].text, fontSiz);
            if (lsIcon [i].id != 0) {
                totalWid += imgWidth;
            }
        }
        return totalWid;
    }

    /// <summary>
    /// Requests the glyphs at fontSize first, since GetCharacterInfo only has data for characters
    /// already in the font texture. It then sums each character's advance, counting repeats every
    /// time.
    /// </summary>
    public static float getFontWidth (Font font, string test, int fontSize) {
        float size = 0;
        font.RequestCharactersInTexture (test, fontSize, FontStyle.Normal);

        for (int i = 0; i < test.Length; i++) {
            CharacterInfo info;
            font.GetCharacterInfo (test [i], out info, fontSize);
            size += info.advance;
        }

        return size;
    }

    /// <summary>
    /// Replaces each {…} block in desc with its value at level lv. With toInt the value is
    /// truncated toward zero, so 7.9 gives "7"; otherwise float.ToString is used.
    /// </summary>
    public static string ParseMathStr (string desc, int lv, bool toInt = true) {
        return parseStr (desc, lv, toInt);
    }

    private static string parseStr (string desc, int lv, bool toInt) {

        int indx;
        int indx2;
        float calcVal = 0;

        string _str;
        _str = string.Empty;

        while (true) {
            // Each pass takes the first '{' and the first '}' of what remains. If either is
            // missing or '}' comes first, the rest is copied unchanged, so "a}b{lv}" is returned
            // as is.
            indx = desc.IndexOf (KEY_BEGIN);
            indx2 = desc.IndexOf (KEY_END);
            if (indx == -1 || indx2 == -1 || indx >= indx2) {
                _str += desc;
                break;
            }

            string block = desc.Substring (indx, indx2 - indx + 1);

            bool b = parseBlock (block, lv, ref calcVal);
            if (b) {
                _str += desc.Substring (0, indx);
                if (toInt) {
                    _str += ((int)calcVal).ToString ();
                } else {
                    _str += calcVal.ToString ();
                }
            } else {
                _str += desc.Substring (0, indx);
                _str += block;
            }

            // Drops everything through the '}' so the next pass searches only the remainder.
            desc = desc.Remove (0, indx2 + KEY_END.Length);

        }

        return _str;
    }

    private static bool parseBlock (string block, int lv, ref float value) {

        // Lower-casing and removing spaces first makes "{ LV * 2 }" read as "lv*2".
        block = block.ToLower ();
        block = block.Replace (" ", string.Empty);
        block = block.Remove (0, KEY_BEGIN.Length);
        block = block.Remove (block.Length - KEY_END.Length, KEY_END.Length);

        if (block.Equals (KEY_LV)) {
            value = lv;
            return true;
        }

        List<Expression> expr = new List<Expression> ();
        // Each pass splits at the first remaining operator: for lv 3, "lv*10+5" gives operands 3
        // (*), 10 (+) and 5 (none).
        while (true) {
            int indx = 0;
            int indx2 = 0;
            int indx4 = findSF (block, ref indx2);

            float val = 0;

            if (indx4 != 0) {
                string str = block.Substring (indx, indx2);
                parseValue (str, lv, ref val);
            } else {
                parseValue (block, lv, ref val);
            }

            // Drops the operand and its operator; after the last operand this leaves an empty
            // block.
            indx = indx2 + 1;
            block = block.Substring (indx, block.Length - indx);

            Expression e;
            e.v = val;
            e.f = indx4;
            expr.Add (e);

            if (indx4 == 0) {
                break;
            }
        }

        if (expr.Count == 0)
            return false;

        // Applies operators strictly left to right with no precedence. The example above gives 3 *
        // 10 = 30, then 30 + 5 = 35; for lv 3, "5+lv*2" gives (5 + 3) * 2 = 16.
        int f = 0;
        for (int i = 0; i < expr.Count; i++) {
            if (i == 0) {
                value = expr [i].v;
            } else if (f == 1) {
                value = value * expr [i].v;
            } else if (f == 2) {
                value = value / expr [i].v;
            } else if (f == 3) {
                value = value + expr [i].v;
            } else if (f == 4) {
                value = value - expr [i].v;
            }
            f = expr [i].f;
        }

        return true;
    }

    /// <summary>
    /// An operand is lv or a float parsed with the current culture. Anything else, including an
    /// empty operand, yields 0, so "{-5}" evaluates as 0 - 5.
    /// </summary>
    private static bool parseValue (string str, int lv, ref float value) {
        value = 0;
        if (str.Equals (KEY_LV)) {
            value = lv;
            return true;
        }

        try {
            value = float.Parse (str);
            return true;
        } catch {
        }

        return false;
    }

    /// <summary>
    /// Returns the code of the first operator in str, with pos at its index. With no operator it
    /// returns 0 and pos is left at the last index, or unchanged for an empty string.
    /// </summary>
    private static int findSF (string str, ref int pos) {

        char[] s;
        s = str.ToCharArray ();

        for (int i = 0; i < s.Length; i++) {
            pos = i;
            if (s [i] == '*') {
                return 1;
            }
            if (s [i] == '/') {
                return 2;
            }
            if (s [i] == '+') {
                return 3;
            }
            if (s [i] == '-') {
                return 4;
            }
        }
        return 0;
    }
}

/// <summary>
/// 1.将{icon}替换为文字  ok
/// 2.记录每个icon的位置 ls_icon_id  每个icon的偏移 ls_offset
/// </summary>
public class ICON_INFO {
    public float offset;     /// 每个icon的偏移
    /// <summary>
    /// Icon number from the token's digits; 0 means the entry carries text only.
    /// </summary>
    public uint id;
    /// <summary>
    /// Text that precedes the icon, without the token itself.
    /// </summary>
    public string text = string.Empty;
}

public class ICON_POS {
    /// <summary>
    /// Number of lines produced by parseStringToMultiLine.
    /// </summary>
    public byte totalLine;
    /// <summary>
    /// One entry per icon across all lines, in reading order.
    /// </summary>
    public List<tagICON_POS> lsIconPos=new List<tagICON_POS>();
    public string labelStr=string.Empty;
    /// <summary>
    /// line is the zero-based line index and offset the x position within that line.
    /// </summary>
    public struct tagICON_POS{
        public float offset;
        public int line;
        public uint id;
    }
}
