/*
 * Checks SaveLoad's three save slots inside a fresh temporary data folder. A slot with no file
 * loads defaults, and a saved slot reads back after the temporary fields are erased. A second
 * component sees what the first one wrote. A slot file that holds a serialized List<int> is
 * refused.
 */
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class SaveSlotsTests
{
    [Fact]
    public void MissingSlotIsCreatedWithDefaultsAndSavedSlotReadsBack()
    {
        Engine.Reset();
        // A new random folder under the temp path means no save file from an earlier run or test
        // can be loaded.
        Engine.DataPath = Path.Combine(Path.GetTempPath(), "wt-tests-" + Path.GetRandomFileName());
        SaveLoad sl = new GameObject("Canvas").AddComponent<SaveLoad>();
        for (int slot = 0; slot < 3; slot++)
        {
            // With no file yet, the slot loads the defaults: 400 coins, level 1, and -1 for both
            // mana and golden.
            sl.LoadFile(slot);
            Assert.Equal(new[] { 400, 1, -1, -1 }, new[] { sl.TempCoin, sl.TemporaryLevelReached, sl.TempMana, sl.TempGolden });

            sl.TempCoin = 123 + slot; sl.TemporaryLevelReached = 5; sl.TemporaryName = "Slot" + slot;
            sl.TempLife = 2; sl.TempMana = 1; sl.TempGolden = 3; sl.TempWeapon = 2; sl.TempSigA[4] = 3;
            sl.SaveFile(slot);
            // Erasing between the save and the load makes the next asserts prove the values came
            // from the file, not from fields left in memory.
            sl.ErazeTemps();
            sl.LoadFile(slot);
            Assert.Equal(new[] { 123 + slot, 5, 2, 1, 3, 2, 3 }, new[] { sl.TempCoin, sl.TemporaryLevelReached, sl.TempLife, sl.TempMana, sl.TempGolden, sl.TempWeapon, sl.TempSigA[4] });
            Assert.Equal("Slot" + slot, sl.TemporaryName);
        }
        sl.LoadFile(0); sl.TempSkins[2] = 1; sl.TempExtraSlot[1] = 1; sl.SaveFile(0);
        // A second SaveLoad on its own object reads slot 0 from disk, so the skin and extra-slot
        // arrays must have been written by SaveFile.
        SaveLoad level = new GameObject("Canvas").AddComponent<SaveLoad>();
        level.LoadFile(0);
        Assert.Equal(new[] { 1, 1 }, new[] { level.TempSkins[2], level.TempExtraSlot[1] });
    }

    [Fact]
    public void SlotFileHoldingAnotherTypeIsRefused()
    {
        Engine.Reset();
        Engine.DataPath = Path.Combine(Path.GetTempPath(), "wt-tests-" + Path.GetRandomFileName());
        SaveLoad sl = new GameObject("Canvas").AddComponent<SaveLoad>();
        for (int slot = 0; slot < 3; slot++)
        {
            // Slot 0, 1 and 2 map to SaveA.dat, SaveB.dat and SaveC.dat; each one gets a valid
            // BinaryFormatter stream of the wrong type.
            using (FileStream f = File.Create(Path.Combine(Engine.DataPath, "Save" + "ABC"[slot] + ".dat")))
                new BinaryFormatter().Serialize(f, new List<int> { 7 });
            // LoadFile is expected to let a SerializationException out instead of falling back to
            // defaults.
            Assert.Throws<SerializationException>(() => sl.LoadFile(slot));
        }
    }
}
