// Stands in for the game server's pets: hatching eggs at home, the pet list and cards, the fighting
// pet, exp and grow items, skill books and slots, star-up, release, and the home work rewards.
// Pets are made from eggToPet, petAptitude and petAptitudeByNature; eggs and the items pets use are
// the role's items (Replies.Hero.cs).
using System.Text.Json.Nodes;

namespace GameServer;

sealed class Pet
{
    public uint Id;
    public ushort Type;
    public byte Character, Star, CanEat = 5, AptUse;
    public bool Fight;
    public int Exp, Grow = 1000, Proficiency;              // grow in thousandths
    public ushort Active;                                  // 0 open, 65535 locked, else a skill
    public readonly ushort[] Skills = { 0, Locked, Locked, Locked, Locked, Locked, Locked, Locked }; // slots 1-8
    public readonly short[] Apt = new short[10];
    public const ushort Locked = 65535;
}

sealed partial class Role
{
    public readonly List<Pet> Pets = new List<Pet>();
    public long HatchEnd; public ushort HatchEgg;          // 0: nothing hatching
    public long WorkFrom;                                  // home work counted from here (0: not started)
}

sealed partial class World
{
    uint nextPet = 1;
    public uint NewPetId() { lock (this) return nextPet++; }
}

sealed partial class Replies
{
    /// <summary>Seconds an egg takes to hatch (no table gives it): ten minutes, which a diamond takes early.</summary>
    public const int HatchSeconds = 600;
    static readonly Random PetRnd = new Random();

    partial void Pets()
    {
        On(0x33, 0x02, PetInfo);
        On(0x33, 0x09, FightPet);
        On(0x35, 0x03, Hatch);
        On(0x35, 0x04, TakeHatched);
        On(0x35, 0x2C, SetFightPet);
        On(0x35, 0x33, UsePetBook);
        On(0x35, 0x34, UsePetItem);
        On(0x35, 0x35, UnlockPetSkill);
        On(0x35, 0x36, ForgetPetSkill);
        On(0x35, 0x37, PetRelease);
        On(0x35, 0x38, PetUpStar);
        On(0x35, 0x17, WorkReward);
    }

    /// <summary>Seconds left of a hatch: 0 when none runs, at most -1 once it is done (the client adds it to its clock).</summary>
    static int HatchLeft(Role r)
    {
        long left = r.HatchEnd - World.Now;
        return r.HatchEgg == 0 ? 0 : (int)(left > 0 ? left : Math.Min(-1, left));
    }

    Pet FindPet(GameSession s, uint id) => s.Role.Pets.FirstOrDefault(p => p.Id == id);

    /// <summary>fn_0x33_0x02: the whole pet card.</summary>
    PackWriter PetInfo(GameSession s, PackReader r)
    {
        uint id = r.U32();
        var pet = FindPet(s, id) ?? new Pet { Id = id };
        var p = new PackWriter(0x33, 0x02).U32(pet.Id).U8(1).U8(pet.Fight ? 1 : 0).U16(pet.Type).U8(pet.Character)
            .U16(PetLv(pet.Exp)).U32(pet.Exp).U8(pet.Star).U32(pet.Grow).U32(pet.Proficiency).U16(pet.Active);
        foreach (ushort k in pet.Skills) p.U16(k);
        p.U8(pet.CanEat);
        foreach (short a in pet.Apt) p.U16(a);
        return p.U8(pet.AptUse);
    }

    /// <summary>fn_0x33_0x09: a player's fighting pet, pet id 0 when none fights.</summary>
    PackWriter FightPet(GameSession s, PackReader r)
    {
        uint who = r.U32();
        var role = world.RoleById(who);
        var pet = role?.Pets.FirstOrDefault(x => x.Fight) ?? new Pet();
        var p = new PackWriter(0x33, 0x09).U32(who).U32(pet.Id).U8(pet.Fight ? 1 : 0).U16(pet.Type).U8(pet.Character)
            .U16(PetLv(pet.Exp)).U32(pet.Exp).U8(pet.Star).U32(pet.Grow).U16(pet.Active);
        p.U16(pet.Active);
        foreach (ushort k in pet.Skills) p.U16(k);
        return p;
    }

    /// <summary>GameData.getPetLv: the petExp thresholds reached.</summary>
    int PetLv(int exp) => Math.Max(1, db.IntList(db.Get("petExp")).Count(x => x <= exp));

    /// <summary>An egg from the bag starts hatching: u32 seconds left (the running hatch's, if one runs).</summary>
    PackWriter Hatch(GameSession s, PackReader r)
    {
        ushort slot = r.U16();
        var role = s.Role;
        lock (role)
        {
            if (role.HatchEgg == 0 && InBag(slot) && role.Items.TryGetValue(slot, out var it) && EggPet(it.TypeId) != 0)
            {
                TakeSlot(role, slot, 1, s.Then);
                role.HatchEgg = it.TypeId;
                role.HatchEnd = World.Now + HatchSeconds;
            }
            return new PackWriter(0x35, 0x03).U32(HatchLeft(role));
        }
    }

    ushort EggPet(ushort egg) => (ushort)(db.Get("eggToPet")?[egg.ToString()]?.GetValue<int>() ?? 0);

    /// <summary>The hatched pet: u8 1 and push 0x37/05; before its time it costs a diamond per 600 s left
    /// (GameData.getDiamondByEndTime); refused (u8 0) with nothing hatching, too few diamonds or no room.</summary>
    PackWriter TakeHatched(GameSession s, PackReader r)
    {
        var role = s.Role;
        lock (role)
        {
            long left = role.HatchEnd - World.Now;
            int cost = left <= 0 ? 0 : (int)((left + 599) / 600);
            if (role.HatchEgg == 0 || role.Diamond < cost || role.Pets.Count >= db.MaxPets(db.VipLv(s.Account.VipExp)))
                return new PackWriter(0x35, 0x04).U8(0);
            if (cost > 0) { role.Diamond -= cost; s.Then(new PackWriter(0x37, 0x0F).U32(role.Diamond)); }
            var pet = NewPet(EggPet(role.HatchEgg));
            role.HatchEgg = 0; role.HatchEnd = 0;
            role.Pets.Add(pet);
            s.Then(new PackWriter(0x37, 0x05).U32(pet.Id));
            return new PackWriter(0x35, 0x04).U8(1);
        }
    }

    /// <summary>A new pet of a type: a random character, each aptitude between half and all of its cap
    /// (the type's petAptitude plus its character's petAptitudeByNature, as PetAttribute shows it), grow 1.000 to 1.200.</summary>
    Pet NewPet(ushort type)
    {
        var pet = new Pet { Id = world.NewPetId(), Type = type };
        lock (PetRnd)
        {
            pet.Character = (byte)PetRnd.Next(1, 4);
            pet.Grow = 1000 + PetRnd.Next(0, 201);
            var low = db.Get("petAptitudeByNature")?[pet.Character.ToString()];
            var high = db.Get("petAptitude")?[type.ToString()];
            for (int i = 0; i < AptNames.Length; i++)
            {
                int cap = Num(low?[AptNames[i]]) + Num(high?[AptNames[i]]);
                pet.Apt[i] = (short)PetRnd.Next(cap / 2, cap + 1);
            }
        }
        return pet;
    }

    static readonly string[] AptNames = { "Hp_Aptitude", "PhyHarm_Aptitude", "PhyDef_Aptitude", "MagHarm_Aptitude", "MagDef_Aptitude",
        "Dodge_Aptitude", "Exact_Aptitude", "Speed_Aptitude", "CritHarm_Aptitude", "Crit_Aptitude" };
    static int Num(JsonNode n) { try { return n == null ? 0 : (int)n.GetValue<double>(); } catch { return 0; } }

    /// <summary>setFightPet: the pet fights (PETSTATE 1) or rests (0); one pet fights at a time. Push 0x37/1F.</summary>
    PackWriter SetFightPet(GameSession s, PackReader r)
    {
        uint id = r.U32(); byte state = r.U8();
        var pet = FindPet(s, id);
        if (pet == null || state > 1) return new PackWriter(0x35, 0x2C).U8(0);
        lock (s.Role) foreach (var x in s.Role.Pets) x.Fight = state == 1 && x == pet;
        s.Then(new PackWriter(0x37, 0x1F).U32(s.Role.Id));
        return new PackWriter(0x35, 0x2C).U8(1);
    }

    /// <summary>fn_0x31_0x0E: how many pets the role may keep, and its pets' ids.</summary>
    PackWriter PetList(GameSession s)
    {
        var p = P(0x0E).U8(db.MaxPets(db.VipLv(s.Account.VipExp))).U8(s.Role.Pets.Count);
        foreach (var pet in s.Role.Pets) p.U32(pet.Id);
        return p;
    }

    // ---- J2 exp, items, skill books and slots ----

    JsonNode PetItemDes(ushort type) => db.Get("itemDes")?[type.ToString()];

    /// <summary>A pet item used count times from a bag slot: exp pills (eType 24, exp = effect) up to petExp[role level],
    /// the grow pill (strengthenPetGrowNeedItem, +0.01 to +0.05 a pill while canEatCnt lasts),
    /// the aptitude pill (addPetAptitudeNeedItem, +2% of each cap, getMaxAptitudeUseCount a star), the
    /// refresh pill (resetPetNeedItem: character, aptitude and grow drawn anew) and souls (eType 29: fights
    /// = effect, up to maxFightCount). u8 ok, pet id, type, count; pushes 0x37/1B, 0x37/1C, 0x37/05 or 0x37/29.</summary>
    PackWriter UsePetItem(GameSession s, PackReader r)
    {
        uint id = r.U32(); ushort slot = r.U16(); short n = (short)r.U16();
        var role = s.Role; var no = new PackWriter(0x35, 0x34).U8(0);
        lock (role)
        {
            var pet = FindPet(s, id);
            if (pet == null || n <= 0 || !InBag(slot) || !role.Items.TryGetValue(slot, out var it) || it.Count < n) return no;
            ushort type = it.TypeId; int effect = Num(PetItemDes(type)?["effect"]);
            if (it.IType == 24 && effect > 0)
            {
                var lv = db.IntList(db.Get("petExp"));
                int cap = role.Lv < lv.Count ? lv[role.Lv] : lv.LastOrDefault();   // as UI_AddPetExp_Panel fills up to
                if (pet.Exp >= cap) return no;
                pet.Exp = Math.Min(cap, pet.Exp + effect * n);
                s.Then(new PackWriter(0x37, 0x1B).U32(pet.Id).U32(pet.Exp));
            }
            else if (type == db.Config("strengthenPetGrowNeedItem", -1))
            {
                if (pet.CanEat < n) return no;
                pet.CanEat -= (byte)n;
                lock (PetRnd) for (int i = 0; i < n; i++) pet.Grow += PetRnd.Next(10, 51);
                s.Then(new PackWriter(0x37, 0x1C).U32(pet.Id).U32(pet.Grow).U8(pet.CanEat));
            }
            else if (type == db.Config("addPetAptitudeNeedItem", -1))
            {
                if (pet.AptUse + n > pet.Star + 1) return no;
                pet.AptUse += (byte)n;
                for (int i = 0; i < AptNames.Length; i++) pet.Apt[i] = (short)Math.Min(AptCap(pet, i), pet.Apt[i] + n * AptCap(pet, i) / 50);
            }
            else if (type == db.Config("resetPetNeedItem", -1))
            {
                var fresh = NewPet(pet.Type);
                pet.Character = fresh.Character; pet.Grow = fresh.Grow;
                Array.Copy(fresh.Apt, pet.Apt, pet.Apt.Length);
                s.Send(new PackWriter(0x37, 0x05).U32(pet.Id));   // before the reply: its handler keeps the old values to compare
            }
            else if (it.IType == 29 && effect > 0)
            {
                int max = Num(db.Get("petConfigInfo")?[pet.Type.ToString()]?["maxFightCount"]);
                if (pet.Proficiency >= max) return no;
                pet.Proficiency = Math.Min(max, pet.Proficiency + effect * n);
                s.Then(new PackWriter(0x37, 0x29).U32(pet.Id).U32(pet.Proficiency));
            }
            else return no;
            TakeSlot(role, slot, n, s.Then);
            return new PackWriter(0x35, 0x34).U8(1).U32(pet.Id).U16(type).U16(n);
        }
    }

    /// <summary>An aptitude's cap: the type's petAptitude plus its character's petAptitudeByNature.</summary>
    int AptCap(Pet pet, int i) => Num(db.Get("petAptitude")?[pet.Type.ToString()]?[AptNames[i]]) + Num(db.Get("petAptitudeByNature")?[pet.Character.ToString()]?[AptNames[i]]);

    /// <summary>A skill book (its type is the skill, petSkillDes) learnt into an open slot: active books in
    /// slot 0, passive ones in 1-8, of the pet's character or for all. u8 ok, pet id, slot; push 0x37/26.</summary>
    PackWriter UsePetBook(GameSession s, PackReader r)
    {
        uint id = r.U32(); byte idx = r.U8(); ushort slot = r.U16();
        var role = s.Role;
        lock (role)
        {
            var pet = FindPet(s, id);
            var des = role.Items.TryGetValue(slot, out var book) ? db.Get("petSkillDes")?[book.TypeId.ToString()] : null;
            int ch = Num(des?["character"]), kind = Num(des?["skillType"]);
            bool ok = pet != null && des != null && InBag(slot) && idx <= 8 && (idx == 0 ? pet.Active : pet.Skills[idx - 1]) == 0
                && kind == (idx == 0 ? 0 : 1) && (ch == pet.Character || ch == 4)
                && pet.Active != book.TypeId && !pet.Skills.Contains(book.TypeId);
            if (!ok) return new PackWriter(0x35, 0x33).U8(0).U32(id).U8(idx);
            if (idx == 0) pet.Active = book.TypeId; else pet.Skills[idx - 1] = book.TypeId;
            s.Then(new PackWriter(0x37, 0x26).U32(pet.Id).U8(idx).U16(book.TypeId));
            TakeSlot(role, slot, 1, s.Then);
            return new PackWriter(0x35, 0x33).U8(1).U32(id).U8(idx);
        }
    }

    /// <summary>A locked slot (active 0, passive 1-5) opened for getPetSkillUnLockSlotNeedDiamond: 100 x (slot + 1)
    /// diamonds. u8 ok, pet id, slot; pushes 0x37/0F and 0x37/26.</summary>
    PackWriter UnlockPetSkill(GameSession s, PackReader r)
    {
        uint id = r.U32(); byte idx = r.U8();
        var role = s.Role;
        lock (role)
        {
            var pet = FindPet(s, id);
            int cost = 100 * (idx + 1);
            if (pet == null || idx > 5 || (idx == 0 ? pet.Active : pet.Skills[idx - 1]) != Pet.Locked || role.Diamond < cost)
                return new PackWriter(0x35, 0x35).U8(0);
            role.Diamond -= cost;
            if (idx == 0) pet.Active = 0; else pet.Skills[idx - 1] = 0;
            s.Then(new PackWriter(0x37, 0x0F).U32(role.Diamond));
            s.Then(new PackWriter(0x37, 0x26).U32(pet.Id).U8(idx).U16(0));
            return new PackWriter(0x35, 0x35).U8(1).U32(id).U8(idx);
        }
    }

    /// <summary>A learnt skill forgotten for one delPetSkillNeedItem (GameData.getForgetPetSkillNeedItem): the slot is open again.</summary>
    PackWriter ForgetPetSkill(GameSession s, PackReader r)
    {
        uint id = r.U32(); byte idx = r.U8();
        var role = s.Role;
        lock (role)
        {
            var pet = FindPet(s, id);
            ushort skill = pet == null || idx > 8 ? (ushort)0 : idx == 0 ? pet.Active : pet.Skills[idx - 1];
            if (skill == 0 || skill == Pet.Locked || !TakeItem(role, (ushort)db.Config("delPetSkillNeedItem", 0), 1, s.Then))
                return new PackWriter(0x35, 0x36).U8(0);
            if (idx == 0) pet.Active = 0; else pet.Skills[idx - 1] = 0;
            return new PackWriter(0x35, 0x36).U8(1).U32(id).U8(idx);
        }
    }

    // ---- J3 star-up, J5 release ----

    /// <summary>A star for getPetStarLvNeedItemCount (star + 1) of the pet's soul (petConfigInfo jingpoTypeId), up to
    /// three stars; star n opens passive slot 5 + n. u8 ok, pet id.</summary>
    PackWriter PetUpStar(GameSession s, PackReader r)
    {
        uint id = r.U32();
        var role = s.Role;
        lock (role)
        {
            var pet = FindPet(s, id);
            ushort soul = (ushort)Num(db.Get("petConfigInfo")?[pet?.Type.ToString() ?? ""]?["jingpoTypeId"]);
            if (pet == null || pet.Star >= 3 || soul == 0 || !TakeItem(role, soul, pet.Star + 1, s.Then))
                return new PackWriter(0x35, 0x38).U8(0);
            pet.Star++;
            if (pet.Skills[4 + pet.Star] == Pet.Locked) pet.Skills[4 + pet.Star] = 0;
            return new PackWriter(0x35, 0x38).U8(1).U32(id);
        }
    }

    /// <summary>A pet released at NPC 20502 leaves getPetJingPo (level / 10 + 1) of its soul; the fighting pet
    /// stays. u8 ok; pushes 0x37/06 and the soul's 0x37/04.</summary>
    PackWriter PetRelease(GameSession s, PackReader r)
    {
        uint id = r.U32();
        var role = s.Role;
        lock (role)
        {
            var pet = FindPet(s, id);
            ushort soul = (ushort)Num(db.Get("petConfigInfo")?[pet?.Type.ToString() ?? ""]?["jingpoTypeId"]);
            if (pet == null || pet.Fight || soul != 0 && !AddItem(role, soul, PetLv(pet.Exp) / 10 + 1, s.Then))
                return new PackWriter(0x35, 0x37).U8(0);
            role.Pets.Remove(pet);
            s.Then(new PackWriter(0x37, 0x06).U32(id));
            return new PackWriter(0x35, 0x37).U8(1);
        }
    }

    // ---- J7 home work ----

    /// <summary>Home work (生活挂机) runs on its own: one 强筋丸(小) every 600 s (the client's reminder
    /// interval), up to twelve hours' worth, then the time is full. No table gives it.</summary>
    const int WorkStep = 600, WorkMax = 72; const ushort WorkItem = 11401;
    static int WorkDone(Role r)
    {
        if (r.WorkFrom == 0) r.WorkFrom = World.Now;
        return (int)Math.Min(WorkMax, (World.Now - r.WorkFrom) / WorkStep);
    }

    /// <summary>fn_0x31_0x18: working, time full, and the rewards so far.</summary>
    PackWriter CollectInfo(GameSession s)
    {
        lock (s.Role)
        {
            int n = WorkDone(s.Role);
            var p = P(0x18).U8(1).U8(n >= WorkMax ? 1 : 0).U16(n > 0 ? 1 : 0);
            return n > 0 ? p.U16(WorkItem).U16(n) : p;
        }
    }

    /// <summary>getWorkReward: the rewards into the bag, the work starts again; u8 0 with nothing done or no room.</summary>
    PackWriter WorkReward(GameSession s, PackReader r)
    {
        var role = s.Role;
        lock (role)
        {
            int n = WorkDone(role);
            if (n == 0 || !AddItem(role, WorkItem, n, s.Then)) return new PackWriter(0x35, 0x17).U8(0);
            role.WorkFrom = n >= WorkMax ? World.Now : role.WorkFrom + n * WorkStep;
            return new PackWriter(0x35, 0x17).U8(1).U16(1).U16(WorkItem).U16(n);
        }
    }
}
