using System.Collections.Generic;
using ProtoBuf;

namespace fight_animation
{
    /// <summary>
    /// One fight round as the server sends it (protobuf): the round's top-level animations, each
    /// with its nested sub-animations. Field numbers follow the order dataFightParse reads them.
    /// </summary>
    [ProtoContract]
    public class Fight_Animation
    {
        [ProtoMember(1)]
        public List<Item> list_animations = new List<Item>();

        /// <summary>
        /// initiator / receiver are stage positions (red 1-3, pets 11-13; blue 4-6, pets 14-16),
        /// event_key / constraint_key are FightModule.EventKey, type is FightModule.CmdType and value
        /// the command's value (skill id, damage ...).
        /// </summary>
        [ProtoContract]
        public class Item
        {
            [ProtoMember(1)]
            public int initiator;
            [ProtoMember(2)]
            public int receiver;
            [ProtoMember(3)]
            public int event_key;
            [ProtoMember(4)]
            public int constraint_key;
            [ProtoMember(5)]
            public int type;
            [ProtoMember(6)]
            public int value;
            [ProtoMember(7)]
            public List<Item> sub_animations = new List<Item>();
        }
    }
}

/// <summary>
/// Reads protobuf messages from received bytes.
/// </summary>
public static class _pb_SDerialize_
{
    public static T Deserialize<T>(byte[] data)
    {
        using (System.IO.MemoryStream ms = new System.IO.MemoryStream(data))
        {
            return Serializer.Deserialize<T>(ms);
        }
    }
}
