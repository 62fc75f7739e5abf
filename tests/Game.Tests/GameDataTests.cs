/*
 * Checks GameData's derived values against the shipped tables, which are loaded once into the
 * shared singleton that every test here uses.
 */
using Common;
using UnityEngine;
using Xunit;

// GameData's rules, each through the tables the game ships in Resources/LDB.
public class GameDataTests
{
    static GameData Loaded()
    {
        GameData gd = Singleton<GameData>.Instance;
        // The tables are loaded only when missing, so the tests share one load; the player loop is
        // then stepped so the load can complete.
        if (gd._ldb.getConfigInfo() == null || gd._ldb.getRoleExp().Count == 0)
        {
            gd._ldb.initLdb();
            for (int i = 0; i < 3; i++) PlayerLoop.Step();
        }
        return gd;
    }

    [Fact]
    public void VipLevelIsTheNumberOfThresholdsTheAccountReached()
    {
        GameData gd = Loaded();
        gd._account.vipExp = 650;
        // 650 VIP exp reaches three thresholds, and 0 reaches none.
        Assert.Equal(3, gd.getVipLv());
        gd._account.vipExp = 0;
        Assert.Equal(0, gd.getVipLv());
        Assert.Equal(1000, gd.getVipNextLvNeedExp(3));
    }

    [Fact]
    public void ExpNeededToLevelUpComesFromTheRoleExpTable()
    {
        Assert.Equal(900, Loaded().getLvUpNeedExp(3));
    }

    [Fact]
    public void SlotChecksFollowTheConfiguredRanges()
    {
        GameData gd = Loaded();
        // Slot 19 counts as worn but not in the bag; the bag runs from 20 to 59, 120 is a
        // warehouse slot and 100 a fashion slot.
        Assert.True(gd.checkOnPut(19));
        Assert.False(gd.checkInBag(19));
        Assert.True(gd.checkInBag(20));
        Assert.True(gd.checkInBag(59));
        Assert.False(gd.checkInBag(60));
        Assert.True(gd.checkInWareHouse(120));
        Assert.False(gd.checkInWareHouse(100));
        Assert.True(gd.checkInFashion(100));
        Assert.False(gd.checkInFashion(120));
    }
}
