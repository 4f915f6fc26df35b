using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class SaveSlotsTests
{
    [Fact]
    public void MissingSlotIsCreatedWithDefaultsAndSavedSlotReadsBack()
    {
        Engine.Reset();
        Engine.DataPath = Path.Combine(Path.GetTempPath(), "wt-tests-" + Path.GetRandomFileName());
        SaveLoad sl = new GameObject("Canvas").AddComponent<SaveLoad>();
        for (int slot = 0; slot < 3; slot++)
        {
            sl.LoadFile(slot);
            Assert.Equal(new[] { 400, 1, -1, -1 }, new[] { sl.TempCoin, sl.TemporaryLevelReached, sl.TempMana, sl.TempGolden });

            sl.TempCoin = 123 + slot; sl.TemporaryLevelReached = 5; sl.TemporaryName = "Slot" + slot;
            sl.TempLife = 2; sl.TempMana = 1; sl.TempGolden = 3; sl.TempWeapon = 2; sl.TempSigA[4] = 3;
            sl.SaveFile(slot);
            sl.ErazeTemps();
            sl.LoadFile(slot);
            Assert.Equal(new[] { 123 + slot, 5, 2, 1, 3, 2, 3 }, new[] { sl.TempCoin, sl.TemporaryLevelReached, sl.TempLife, sl.TempMana, sl.TempGolden, sl.TempWeapon, sl.TempSigA[4] });
            Assert.Equal("Slot" + slot, sl.TemporaryName);
        }
    }
}
