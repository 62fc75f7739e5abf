/*
 * Value types for a board-map layout of indexed, positioned grids with rewards, and for event
 * entries typed by a nested enum.
 */
using System.Collections.Generic;

namespace ldbDefine
{
    public struct RichManGridInfo
    {
        public int index;
        public double posX;
        public double posY;
        public structDefine.itemCount reward;
        public int rewardLv;
    }

    /// <summary>
    /// Copying this struct copies the two List references, so both copies share the same lists.
    /// </summary>
    public struct RichManMapInfo
    {
        public List<RichManGridInfo> gridInfoList;
        public List<structDefine.itemCount> totleAward;
        public int cost;
    }

    public struct tagEvent_Info
    {
        public enumEvent_Type type;
        public ushort eventId;
        public string fn_Event;

        public enum enumEvent_Type
        {
            TYPE_NONE = 0,
            TYPE_SAY = 1,
            TYPE_EVENT = 2
        }
    }
}
