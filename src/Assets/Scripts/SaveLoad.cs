/*
 * Keeps one player's progress in public fields on a Unity component and moves it to and from one
 * of three binary files, SaveA.dat, SaveB.dat and SaveC.dat, under the persistent data path,
 * chosen by slot 0, 1 or 2. On Start it loads the slot whose number PlayerPrefs holds under
 * "SlotInUse". SaveFile packs the fields into that slot's data object and serializes it with
 * BinaryFormatter. LoadFile deserializes through the nested binder, which resolves only the three
 * data types, and copies the values back into the fields. If a slot's file is missing, LoadFile
 * first writes a default save to it and then loads it again. Slot numbers other than 0, 1 and 2
 * make saving, loading and deleting do nothing.
 */
using UnityEngine;
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

/* Save Script: Cuida de salvar o arquivo.dat contendo os dados relativos ao 
save file. O que é salvo? Dados do player. São três slots, e portanto três saves 
distintos, then. E, por fim, chama-se este script toda vez que uma característica
do jogador é mudada - para manter o autosave em ação.
*/
public class SaveLoad : MonoBehaviour {

    #region declarations
    /// <summary>
    /// Only slot 0 keeps this flag on disk: SaveFile passes it to GameDataA alone, and only the
    /// slot 0 branch of LoadFile reads it back.
    /// </summary>
    public bool TempOcuped; //Representa se o Save Slot está ocupado.
    public int[] TempRelics; //Relíquias coletadas pelo jogador.

    //Armaduras verdes. São cumulativas.
    public int[] TempPartsGreenMedal; //cabeça, peitoral e cintura, nessa ordem.

    /// <summary>
    /// Like TempPartsGreenMedal, every save written by SetSaveForTest and CreateDefaultSave sizes
    /// this array to 3.
    /// </summary>
    public int[] TempPartsHorseToy;
    public int[] TempPartsArmor;
    public int TempCoin = 0; //Moedas que o jogador possui.
    public int TempCoinDrop = 0;
    public int TempInvTime = 0; //Porcentagem: tempo máximo de invulnerabilidade pós-dano.
    public int TempItemDrop; //Porcentagem: chance de drop de um item ao matar um inimigo.
    public int TempLife; //Porcentagem: aumento máximo da barra de vida.
    public int TempMana; //Porcentagem: aumento máximo da barra de mana.
    public int TempGolden; //Porcentagem: aumento máximo da barra de golden.
    public int TempGoldenTLimit; //Porcentagem: tempo máximo de controle de tempo.
    public int[] TempSigA; //Habilidades do sinalizador A.
    public int[] TempSigB; //Habilidades do sinalizador B.
    public int[] TempSigC; //Habilidades do sinalizador C.
    public int[] TempPerA; //Habilidades do parceiro A.
    public int[] TempPerB; //Habilidades do parceiro B.
    public int[] TempPerC; //Habilidades do parceiro C.
    public int[] TempReA;
    public int[] TempReB;
    public int[] TempReC;
    public int TempWeapon = 0; //Representa qual espada está equipada.
    public int TempSpell; //Representa qual magia está equipada.

    //Última fase alcançada pelo jogador e cutscenes vistas.
    public int TemporaryLevelReached;

    //Nome do arquivo.
    public string TemporaryName;

    //Tempo do jogo.
    public float TemporaryTime;

    //Bool que dá acesso a certas recompensas.
    public bool TempReAds;
    /// <summary>
    /// Every slot's data type stores this value, and every LoadFile branch restores it.
    /// CreateDefaultSave does not assign it, so a default save writes whatever the field holds at
    /// that moment.
    /// </summary>
    public DateTime TempDateLastReward;

    /// <summary>
    /// Only GameDataA takes this array and the next one, and only LoadFile(0) restores them.
    /// CreateDefaultSave sizes both to 11.
    /// </summary>
    public int[] TempSkins;
    public int[] TempExtraSlot;
    #endregion

    #region Stardard Methods
    /// <summary>
    /// PlayerPrefs.GetInt returns 0 when the key has never been set, so on a first run this loads
    /// slot 0 and creates SaveA.dat if it is not there.
    /// </summary>
    void Start () {
        print(10);
        LoadFile(PlayerPrefs.GetInt("SlotInUse"));
    }
    #endregion

    #region SaveMethods

    /// <summary>
    /// Writes three saves one after another from the same fields, so any field not reassigned
    /// between the SaveFile calls carries over. For example, TempWeapon 1, TempSpell 1 and TempLife
    /// 0, set before slot 0, are also written into slots 1 and 2. The method never sets TempSkins
    /// or TempExtraSlot, so slot 0 gets whatever those fields already hold.
    /// </summary>
    public void SetSaveForTest(){
        //SAVE 0
        TempOcuped = true;
        TempCoin = 5000;
        TemporaryName = "Talia";
        TemporaryLevelReached = 26;
        TempLife = 0;
        TempMana = 0;
        TempGolden = 0;
        TempGoldenTLimit = 0;
        TempInvTime = 0;
        TempCoinDrop = 0;
        TempItemDrop = 0;
        TemporaryTime = 0;
        TempSigA = new int[11];
        TempSigB = new int[11];
        TempSigC = new int[11];
        TempPerA = new int[11];
        TempPerB = new int[11];
        // Index 3 of this array is the only nonzero skill entry in the test data. All the other
        // skill arrays stay zero-filled.
        TempPerC = new int[11] { 0, 0, 0, 1, 0, 0, 0, 0, 0, 0, 0 };
        //Espada básica
        TempWeapon = 1;
        //Magia básica
        TempSpell = 1;
        //Relíquias.
        TempRelics = new int[3];
        //Armaduras verdes.
        TempPartsGreenMedal = new int[3];
        TempPartsHorseToy = new int[3];
        TempPartsArmor = new int[3];
        //Não removeu ads.
        TempReAds = false;
        // This is set only once, before slot 0, so slots 1 and 2 store the same timestamp.
        TempDateLastReward = DateTime.Now;
        print("MasQCarai: " + TempDateLastReward);
        //Salva.
        SaveFile(0);
        //SAVE 1
        //Moedas
        TempCoin = 222;
        //Nome
        TemporaryName = "BillClinton";
        //Última fase alcançada.
        TemporaryLevelReached = 2;
        //Tempo de jogo
        TemporaryTime = 0;
        //Habilidades.
        TempSigA = new int[11];
        TempSigB = new int[11];
        TempSigC = new int[11];
        TempPerA = new int[11];
        TempPerB = new int[11];
        TempPerC = new int[11];
        //Relíquias.
        TempRelics = new int[3];
        //Armaduras verdes.
        TempPartsGreenMedal = new int[3];
        TempPartsHorseToy = new int[3];
        TempPartsArmor = new int[3];
        //Não removeu ads.
        TempReAds = false;
        //Salva.
        SaveFile(1);
        //SAVE 2
        //Moedas
        TempCoin = 333;
        //Nome
        TemporaryName = "Rowan";
        //Última fase alcançada.
        TemporaryLevelReached = 3;
        //Tempo de jogo
        TemporaryTime = 0;
        //Habilidades.
        TempSigA = new int[11];
        TempSigB = new int[11];
        TempSigC = new int[11];
        TempPerA = new int[11];
        TempPerB = new int[11];
        TempPerC = new int[11];
        //Relíquias.
        TempRelics = new int[3];
        //Armaduras verdes.
        TempPartsGreenMedal = new int[3];
        TempPartsHorseToy = new int[3];
        TempPartsArmor = new int[3];
        //Salva.
        SaveFile(2);
    }
    //Cria o save padrão
    public void CreateDefaultSave (int Slot){//Criado para facilitar. valores iniciais e finais serão repassados por aqui quando determinados.
        // LoadFile calls this when a slot's file is missing. The fields it leaves alone, such as
        // TempDateLastReward and TempReA to TempReC, are written to disk as they stand. Because it
        // overwrites most of the in-memory state, calling it on a slot other than the one in use
        // replaces the loaded player's values until the next LoadFile.
        TempOcuped = false;
        TempCoin = 400;
        TemporaryName = ".... ";
        TemporaryLevelReached = 1;
        TempLife = 0;
        // Mana, golden and spell start at -1, while life, weapon and the other percentages start
        // at 0. SetSaveForTest uses 0 for mana and golden and 1 for weapon and spell instead.
        TempMana = -1;
        TempGolden = -1;
        TempGoldenTLimit = 0;
        TempCoinDrop = 0;
        TempInvTime = 0;
        TempItemDrop = 0;
        TemporaryTime = 0;
        TempSigA = new int[11];
        TempSigB = new int[11];
        TempSigC = new int[11];
        TempPerA = new int[11];
        TempPerB = new int[11];
        TempPerC = new int[11];
        //Espada básica
        TempWeapon = 0;
        //Magia básica
        TempSpell = -1;
        //Relíquias.
        TempRelics = new int[3];
        //Armaduras verdes.
        TempPartsGreenMedal = new int[3];
        TempPartsHorseToy = new int[3];
        TempPartsArmor = new int[3];
        //Não removeu ads.
        TempReAds = false;
        //Skins
        TempSkins = new int[11];
        //ExtraSlots
        TempExtraSlot = new int[11];
        //Salva.
        SaveFile(Slot);
    }
    //Salva de fato.
    public void SaveFile(int Slot){
        // All three branches repeat the same steps and differ only in file name and data type.
        // Slot 0 uses the longer GameDataA argument list, which adds TempOcuped, TempSkins and
        // TempExtraSlot.
        if (Slot == 0){
            string filePath = Application.persistentDataPath + "/SaveA.dat";
            FileStream file;
            if(File.Exists(filePath)) file = File.OpenWrite(filePath);
            else file = File.Create(filePath);
            // The arguments are matched to constructor parameters by position, and most of them
            // are int or int[]. Swapping two neighbours would still compile but would store values
            // under the wrong field, so keep this order in step with the GameDataA constructor.
            GameDataA gameData = new GameDataA(TempOcuped, TempCoin, TempCoinDrop, TempInvTime, TempItemDrop, TemporaryLevelReached, TempLife, TempMana, TempGolden, TempGoldenTLimit, TemporaryName, TemporaryTime, TempSigA, TempSigB, TempSigC, TempPerA, TempPerB, TempPerC, TempReA, TempReB, TempReC, TempWeapon, TempSpell, TempRelics, TempPartsGreenMedal, TempPartsHorseToy, TempPartsArmor, TempReAds, TempDateLastReward, TempSkins, TempExtraSlot);
            BinaryFormatter bf = new BinaryFormatter();
            bf.Serialize(file, gameData);
            file.Close();
        }
        else if(Slot == 1){
            string filePath = Application.persistentDataPath + "/SaveB.dat";
            FileStream file;
            if(File.Exists(filePath)) file = File.OpenWrite(filePath);
            else file = File.Create(filePath);
            // GameDataB and GameDataC take the same 28 arguments in the same order, so a change to
            // one list usually has to be made in the other as well.
            GameDataB gameData = new GameDataB(TempCoin, TempCoinDrop, TempInvTime, TempItemDrop, TemporaryLevelReached, TempLife, TempMana, TempGolden, TempGoldenTLimit, TemporaryName, TemporaryTime, TempSigA, TempSigB, TempSigC, TempPerA, TempPerB, TempPerC, TempReA, TempReB, TempReC, TempWeapon, TempSpell, TempRelics, TempPartsGreenMedal, TempPartsHorseToy, TempPartsArmor, TempReAds, TempDateLastReward);
            BinaryFormatter bf = new BinaryFormatter();
            bf.Serialize(file, gameData);
            file.Close();
        }
        else if(Slot == 2){
            string filePath = Application.persistentDataPath + "/SaveC.dat";
            FileStream file;
            if(File.Exists(filePath)) file = File.OpenWrite(filePath);
            else file = File.Create(filePath);
            GameDataC gameData = new GameDataC(TempCoin, TempCoinDrop, TempInvTime, TempItemDrop, TemporaryLevelReached, TempLife, TempMana, TempGolden, TempGoldenTLimit, TemporaryName, TemporaryTime, TempSigA, TempSigB, TempSigC, TempPerA, TempPerB, TempPerC, TempReA, TempReB, TempReC, TempWeapon, TempSpell, TempRelics, TempPartsGreenMedal, TempPartsHorseToy, TempPartsArmor, TempReAds, TempDateLastReward);
            BinaryFormatter bf = new BinaryFormatter();
            bf.Serialize(file, gameData);
            file.Close();
        }
    }
    //Carrega.
    public void LoadFile(int Slot){
        // Control only comes back to the caller once the fields hold a slot's data or an exception
        // has been thrown. A caller can therefore read the Temp fields right after this returns.
        if (Slot == 0){
            string filePath = Application.persistentDataPath + "/SaveA.dat";
            FileStream file;
            if(File.Exists(filePath)) file = File.OpenRead(filePath);
            else{ //Caso o arquivo não existia, seta dados para salvar posteriormente.
                // These four steps recurse exactly once. CreateDefaultSave ends in SaveFile(0),
                // which creates SaveA.dat, so the inner LoadFile(0) takes the File.Exists path.
                // Example: on a first launch the fields end up with 400 coins and level 1, read
                // back from the new file.
                TemporaryLevelReached = 0;
                Debug.LogError("File not found");
                CreateDefaultSave(0);//cria save zero
                LoadFile(0);//recarrega o mesmo slot
                return;
            }
            BinaryFormatter bf = new BinaryFormatter();
            // The binder rejects any type name other than the three data types, and the resulting
            // exception leaves LoadFile.
            bf.Binder = new SaveBinder();
            // The cast has to match the file's slot. A SaveA.dat holding a GameDataB would pass
            // the binder but fail here with an InvalidCastException.
            GameDataA gameData = (GameDataA)bf.Deserialize(file);
            // Every field is replaced by the loaded object's references, so the arrays in use
            // afterwards are the deserialized ones and not the arrays held before the call.
            TempOcuped = gameData.IsOcuped;
            TempCoin = gameData.Coin;
            TempCoinDrop = gameData.CoinDrop;
            TempInvTime = gameData.InvencibleTime;
            TempItemDrop = gameData.DropItem;
            TemporaryLevelReached = gameData.ReachedLevel;
            TempLife = gameData.LifeLimit;
            TempMana = gameData.ManaLimit;
            TempGolden = gameData.GoldenLimit;
            TempGoldenTLimit = gameData.GoldenTimeLimit;
            TemporaryName = gameData.SlotName;
            TemporaryTime = gameData.TimePlayed;
            TempSigA = gameData.SignalsA;
            TempSigB = gameData.SignalsB;
            TempSigC = gameData.SignalsC;
            TempPerA = gameData.PersonA;
            TempPerB = gameData.PersonB;
            TempPerC = gameData.PersonC;
            TempWeapon = gameData.Weapon;
            TempSpell = gameData.Spell;
            TempRelics = gameData.Relics;
            TempPartsGreenMedal = gameData.PartsGreenMedal;
            TempPartsHorseToy = gameData.PartsHorseToy;
            TempPartsArmor = gameData.PartsArmor;
            TempReAds = gameData.RemoveAds;
            TempDateLastReward = gameData.DateLastReward;
            // Only this branch restores skins and extra slots.
            TempSkins = gameData.SkinsOwned;
            TempExtraSlot = gameData.ExtraSlot;

            file.Close();
        }
        else if(Slot == 1){
            string filePath = Application.persistentDataPath + "/SaveB.dat";
            FileStream file;
            if(File.Exists(filePath)) file = File.OpenRead(filePath);
            else{
                TemporaryLevelReached = 0;
                Debug.LogError("File not found");
                CreateDefaultSave(1);
                LoadFile(1);
                return;
            }
            BinaryFormatter bf = new BinaryFormatter();
            bf.Binder = new SaveBinder();
            GameDataB gameData = (GameDataB)bf.Deserialize(file);
            // This copies the same values as the slot 0 branch except TempOcuped, TempSkins and
            // TempExtraSlot. Those three keep whatever they held before the call.
            TempRelics = gameData.Relics;
            TempCoin = gameData.Coin;
            TempCoinDrop = gameData.CoinDrop;
            TempInvTime = gameData.InvencibleTime;
            TempItemDrop = gameData.DropItem;
            TemporaryLevelReached = gameData.ReachedLevel;
            TempLife = gameData.LifeLimit;
            TempMana = gameData.ManaLimit;
            TempGolden = gameData.GoldenLimit;
            TempGoldenTLimit = gameData.GoldenTimeLimit;
            TemporaryName = gameData.SlotName;
            TemporaryTime = gameData.TimePlayed;
            TempSigA = gameData.SignalsA;
            TempSigB = gameData.SignalsB;
            TempSigC = gameData.SignalsC;
            TempPerA = gameData.PersonA;
            TempPerB = gameData.PersonB;
            TempPerC = gameData.PersonC;
            TempWeapon = gameData.Weapon;
            TempSpell = gameData.Spell;
            TempRelics = gameData.Relics;
            TempPartsGreenMedal = gameData.PartsGreenMedal;
            TempPartsHorseToy = gameData.PartsHorseToy;
            TempPartsArmor = gameData.PartsArmor;
            TempReAds = gameData.RemoveAds;
            TempDateLastReward = gameData.DateLastReward;

            file.Close();
        }
        else if(Slot == 2){
            string filePath = Application.persistentDataPath + "/SaveC.dat";
            FileStream file;
            if(File.Exists(filePath)) file = File.OpenRead(filePath);
            else{
                TemporaryLevelReached = 0;
                Debug.LogError("File not found");
                CreateDefaultSave(2);
                LoadFile(2);
                return;
            }
            BinaryFormatter bf = new BinaryFormatter();
            bf.Binder = new SaveBinder();
            GameDataC gameData = (GameDataC)bf.Deserialize(file);
            // Slot 2 mirrors slot 1 field for field, with GameDataC in place of GameDataB.
            TempRelics = gameData.Relics;
            TempCoin = gameData.Coin;
            TempCoinDrop = gameData.CoinDrop;
            TempInvTime = gameData.InvencibleTime;
            TempItemDrop = gameData.DropItem;
            TemporaryLevelReached = gameData.ReachedLevel;
            TempLife = gameData.LifeLimit;
            TempMana = gameData.ManaLimit;
            TempGolden = gameData.GoldenLimit;
            TempGoldenTLimit = gameData.GoldenTimeLimit;
            TemporaryName = gameData.SlotName;
            TemporaryTime = gameData.TimePlayed;
            TempSigA = gameData.SignalsA;
            TempSigB = gameData.SignalsB;
            TempSigC = gameData.SignalsC;
            TempPerA = gameData.PersonA;
            TempPerB = gameData.PersonB;
            TempPerC = gameData.PersonC;
            TempWeapon = gameData.Weapon;
            TempSpell = gameData.Spell;
            TempRelics = gameData.Relics;
            TempPartsGreenMedal = gameData.PartsGreenMedal;
            TempPartsHorseToy = gameData.PartsHorseToy;
            TempPartsArmor = gameData.PartsArmor;
            TempReAds = gameData.RemoveAds;
            TempDateLastReward = gameData.DateLastReward;
            
            file.Close();
        }
    }
    //Delete all the Save
    public void DelleteAll(){
        // This removes only the files and leaves the Temp fields in memory unchanged. A later
        // LoadFile on any slot recreates that slot with default values through CreateDefaultSave.
        string filePathA = Application.persistentDataPath + "/SaveA.dat";
        if (File.Exists(filePathA)) File.Delete(filePathA);
        else print("ué");
        string filePathB = Application.persistentDataPath + "/SaveB.dat";
        if (File.Exists(filePathB)) File.Delete(filePathB);
        else print("ué2");
        string filePathC = Application.persistentDataPath + "/SaveC.dat";
        if (File.Exists(filePathC)) File.Delete(filePathC);
        else print("ué3");
    }
    //Delete a especific file.
    public void DeleteSpecificSlot(int Slot){
        // The slot 0 path is built whatever the slot number is, but it is used only when Slot is
        // 0. A slot outside 0 to 2 deletes nothing and prints nothing.
        string filePathA = Application.persistentDataPath + "/SaveA.dat";
        if (Slot == 0){
            if (File.Exists(filePathA)) File.Delete(filePathA);
            else print("ué");
        }
        if (Slot == 1){
            string filePathB = Application.persistentDataPath + "/SaveB.dat";
            if (File.Exists(filePathB)) File.Delete(filePathB);
            else print("ué2");
        }
        if (Slot == 2){
            string filePathC = Application.persistentDataPath + "/SaveC.dat";
            if (File.Exists(filePathC)) File.Delete(filePathC);
            else print("ué3");
        }
    }
    /// <summary>
    /// This clears coins, name, level, time and the six skill arrays (to 11 zeros) in memory only,
    /// and writes no file. Life, mana, weapon, spell, relics, parts and the other fields keep their
    /// values, so a SaveFile right after this writes that mix.
    /// </summary>
    public void ErazeTemps(){
        TempCoin = 0;
        TemporaryName = string.Empty;
        TemporaryLevelReached = 0;
        TemporaryTime = 0;
        TempSigA = new int[11];
        TempSigB = new int[11];
        TempSigC = new int[11];
        TempPerA = new int[11];
        TempPerB = new int[11];
        TempPerC = new int[11];
    }
    #endregion

    //Ao carregar, aceita só os tipos do próprio save; qualquer outro tipo no arquivo é recusado.
    class SaveBinder : System.Runtime.Serialization.SerializationBinder {
        /// <summary>
        /// The match uses only the full type name and ignores assemblyName. The three data types
        /// therefore resolve even when the assembly name recorded in the file is not the current
        /// one.
        /// </summary>
        public override Type BindToType(string assemblyName, string typeName){
            if (typeName == typeof(GameDataA).FullName) return typeof(GameDataA);
            if (typeName == typeof(GameDataB).FullName) return typeof(GameDataB);
            if (typeName == typeof(GameDataC).FullName) return typeof(GameDataC);
            // Any other type name stops Deserialize with this exception, which leaves LoadFile
            // without any of the fields being copied.
            throw new System.Runtime.Serialization.SerializationException("Tipo não permitido no save: " + typeName);
        }
    }
}
