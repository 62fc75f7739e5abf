/*
 * Turns binary packets read through ParsePack into fight data. parseObject reads the winner, the
 * round count and two camps of units into a fightRecord, and parseStatistics appends per-unit
 * attack and damage totals to an existing record. ParseTeam reads the same two-camp layout into
 * one flat FIGHT_OBJECTS list, and parseCMD turns one length-prefixed serialized animation blob
 * into a Round of CMD trees. Every reader consumes fields in a fixed order, so each call must
 * match the byte layout exactly. The private unit reader ParsePacket is shared by parseObject and
 * ParseTeam.
 */
using System.Collections.Generic;
using UnityEngine;
using FightModule;

namespace FIGHT
{
    /// <summary>
    /// One side of a fight: a tactic byte and its units, in the order they were read from the
    /// packet.
    /// </summary>
    public class fightCamp
    {
        public byte tactical;
        public List<FIGHT_OBJECT_INFO> lsObject = new List<FIGHT_OBJECT_INFO>();
    }
    /// <summary>
    /// Result of a whole fight. parseObject fills winer, allRound and both camps; lsCmd and
    /// _lsStatistics start empty and are not touched by parseObject.
    /// </summary>
    public class fightRecord
    {        
        public FightObjCamp winer;
        public byte allRound;
        public fightCamp redCamp = new fightCamp();
        public fightCamp blueCamp = new fightCamp();
        public List<Round> lsCmd = new List<Round>();
        /// <summary>
        /// A value type, so each Add to _lsStatistics stores its own copy of the three fields.
        /// </summary>
        public struct OBJECTSTATISTICS       
        {
            public uint id;         //单位id
            public int attack;      //攻击
            public int hurt;        //伤害
        }
        public List<OBJECTSTATISTICS> _lsStatistics = new List<OBJECTSTATISTICS>();
    }
    /// <summary>
    /// Socket协议数据封装
    /// </summary>
    public static class fm_fight
    {
        public static fightRecord parseObject(ParsePack pk)
        {
            fightRecord record = new fightRecord();
            // The winner byte is cast straight to FightObjCamp with no range check.
            record.winer = (FightObjCamp)pk.getByte();                                                                               
            record.allRound = pk.getByte();                                                         
                                                                                                    
            record.redCamp.tactical = pk.getByte();                                                   
            // Unit counts are single bytes, so a camp holds at most 255 units. A count of 0 leaves
            // lsObject empty, and the next read is the blue tactic byte.
            byte cnt = pk.getByte();                                                                
            for (byte i = 0; i < cnt; i++)
            {
                record.redCamp.lsObject.Add(ParsePacket(pk));
            }
            record.blueCamp.tactical = pk.getByte();
            cnt = pk.getByte();
            for (byte i = 0; i < cnt; i++)
            {
                record.blueCamp.lsObject.Add(ParsePacket(pk));
            }
            return record;
        }
        /// <summary>
        /// Reads a byte count, then that many entries of three getInt values each. Entries are
        /// appended, so calling this twice on the same record keeps both sets in order.
        /// </summary>
        public static void parseStatistics(ParsePack pk, ref fightRecord record)
        {
            byte cnt = pk.getByte();
            for(byte i =0;i<cnt;i++)
            {
                fightRecord.OBJECTSTATISTICS _os;
                _os.id = pk.getInt();
                // The (int) casts reinterpret the reader's value; in an unchecked context a value
                // above int.MaxValue becomes negative.
                _os.attack = (int)pk.getInt();
                _os.hurt = (int)pk.getInt();
                record._lsStatistics.Add(_os);
            }
        }
        /// <summary>
        /// Reads an unsigned 16-bit length (so at most 65535 bytes), then that many bytes, and
        /// deserializes them as one Fight_Animation. Each top-level item becomes one CMD in the
        /// returned Round, in list order, and nested items are carried in each CMD's subCmd.
        /// </summary>
        public static Round parseCMD(ParsePack pk)                                                  
        {                                                                                           
            Round lCmd = new Round();                                                               
            ushort atLen = pk.getShort();                                                           
            byte[] atArr = pk.getBytes(atLen);                                                      
            fight_animation.Fight_Animation fa = _pb_SDerialize_.Deserialize<fight_animation.Fight_Animation>(atArr);
                                                                                                    
            for (int i = 0; i < fa.list_animations.Count; i++)                                      
            {                                                                                       
                fight_animation.Fight_Animation.Item animate = fa.list_animations[i];              
                // Passing null as the parent means top-level commands are only added to the Round,
                // not to any subCmd list.
                CMD c = createCmd(animate, null);                                                   
                lCmd.Add(c);                                                                        
            }                                                                                       
            return lCmd;                                                                            
        }                                                                                           
                                                                                                    
        /// <summary>
        /// Builds one CMD from an animation item, then builds its sub_animations recursively, depth
        /// first. Each child attaches itself to its parent's subCmd before its own children are
        /// built, so the tree keeps the item order. The return value is used only for the top
        /// level.
        /// </summary>
        private static CMD createCmd(fight_animation.Fight_Animation.Item cmd, CMD fcmd)            
        {                                                                                           
            CMD c = new CMD();                                                                      
            // Server codes 4-6 and 14-16 are Blue, with 3 subtracted. For example, 5 gives Blue 2
            // and 15 gives Blue 12, which StagePos.ToVector3 maps to a pet spot. Any other value,
            // including 0 or 7, becomes Red with the raw number, so 2 stays Red 2.
            if ((cmd.initiator >= 14 && cmd.initiator <= 16) ||
                (cmd.initiator >= 4 && cmd.initiator <= 6))                                         
            {                                                                                       
                c.obj = new StagePos(FightObjCamp.Blue, cmd.initiator - 3);                         
            }                                                                                       
            else                                                                                    
            {                                                                                       
                c.obj = new StagePos(FightObjCamp.Red, cmd.initiator);                              
            }                                                                                       
            if ((cmd.receiver >= 14 && cmd.receiver <= 16) ||
                (cmd.receiver >= 4 && cmd.receiver <= 6))                                           
            {                                                                                       
                c.target = new StagePos(FightObjCamp.Blue, cmd.receiver - 3);                       
            }                                                                                       
            else                                                                                    
            {                                                                                       
                c.target = new StagePos(FightObjCamp.Red, cmd.receiver);                            
            }
            // The fields are narrowed to byte before the enum casts, so only their low eight bits
            // reach EventKey and CmdType.
            c.eventKey = (EventKey)(byte)cmd.event_key;
            c.relyOn = (EventKey)(byte)cmd.constraint_key;
            c.type = (CmdType)(byte)cmd.type;
            c.value = (uint)cmd.value;
            // The child joins its parent before the loop below recurses, so the parent's subCmd
            // lists children in sub_animations order.
            if (null != fcmd)
            {
                fcmd.subCmd.Add(c);
            }
            for (int i = 0; i < cmd.sub_animations.Count; i++)                                      
            {                                                                                       
                fight_animation.Fight_Animation.Item animate = cmd.sub_animations[i];              
                createCmd(animate, c);                                                              
            }                                                                                       
            return c;                                                                               
        }                                                                                           


/// <summary>
/// 解析对战队伍
/// </summary>
        public static FIGHT_OBJECTS ParseTeam(ParsePack pk)                                         
        {                                                                                           
            // Uses the same camp layout as parseObject, without the leading winner and round
            // bytes. Both camps go into the one lsObjs list, red first, so the list itself does
            // not mark where red ends; each unit's pos carries its camp.
            FIGHT_OBJECTS obj = new FIGHT_OBJECTS();                                                
                                                                                                    
            obj.redTactical = pk.getByte();                                                         
            obj.lsObjs = new List<FIGHT_OBJECT_INFO>();                                             
                                                                                                    
            byte cnt = pk.getByte();                                                                
            for (byte i = 0; i < cnt; i++)                                                          
            {                                                                                       
                obj.lsObjs.Add(ParsePacket(pk));                                                    
            }                                                                                       
                                                                                                    
            // The blue units are appended after the red ones in the same list.
            obj.blueTactical = pk.getByte();                                                        
            cnt = pk.getByte();                                                                     
            for (byte i = 0; i < cnt; i++)                                                          
            {                                                                                       
                obj.lsObjs.Add(ParsePacket(pk));                                                    
            }                                                                                       
            return obj;                                                                             
        }                                                                                           
                                                                                                    
        /// <summary>
        /// Reads one unit record field by field. The order and width of each read define the record
        /// layout, so inserting, removing or reordering a read shifts every later field and every
        /// following unit.
        /// </summary>
        private static FIGHT_OBJECT_INFO ParsePacket(ParsePack pk)                                  
        {                                                                                           
            FIGHT_OBJECT_INFO obj = new FIGHT_OBJECT_INFO();                                        
                                                                                                    
            obj.id = pk.getInt();                                                                   

            // The slot byte goes through StagePos(byte): 1-3 become Red 1-3, 4-6 become Blue 1-3,
            // 11-13 become Red 11-13 and 14-16 become Blue 11-13.
            obj.pos = new StagePos(pk.getByte());                                                   
            obj.objType = (FIGHT_OBJ_TYPE)pk.getByte();                                             

            obj.lv = (short)pk.getShort();                                                          
            obj.typeId = pk.getShort();                                                             
            obj.weaponMaxLv = pk.getByte();                                                         
            obj.weaponId = pk.getShort();                                                           
            obj.weaponEff = pk.getByte();                                                           
            obj.skinId = pk.getShort();                                                             
            obj.widgetId = pk.getShort();                                                           
            obj.name = pk.getString_word();                                                         
            obj.hp =(int)pk.getInt();                                                               
            obj.hpMax =(int)pk.getInt();                                                            
            obj.power = pk.getByte();                                                               
            // Only the byte value 1 marks the unit dead; 0 and any other value mean alive.
            obj.isDied = (pk.getByte() == 1 ? true : false);                                        
            // One more byte is consumed and dropped. Without this read, the next unit's id would
            // start one byte early.
            pk.getByte();                                                                           
            return obj;                                                                             
        }                                                                                           
    }
}
