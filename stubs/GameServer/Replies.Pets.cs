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
}

sealed partial class World
{
    uint nextPet = 1;
    public uint NewPetId() { lock (this) return nextPet++; }
}

sealed partial class Replies
{
    /// <summary>Seconds an egg takes to hatch (no table gives it): a short wait.</summary>
    public const int HatchSeconds = 10;
    static readonly Random PetRnd = new Random();

    partial void Pets()
    {
        On(0x33, 0x02, PetInfo);
        On(0x33, 0x09, FightPet);
        On(0x35, 0x03, Hatch);
        On(0x35, 0x04, TakeHatched);
        On(0x35, 0x2C, SetFightPet);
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
}
