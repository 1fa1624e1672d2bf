/*
 * Holds the player's save state in a plain object and a singleton that loads and saves it as
 * encrypted, hex-encoded JSON in the app's persistent data folder. PlayerData carries public
 * fields with first-run defaults set in its constructor, and it stores large currency amounts as
 * decimal strings. PlayerDataSystem owns one PlayerData instance and exposes its values through
 * properties, parsing the currency strings into BigNumber.StdBigNumber values on each read.
 * LoadData replaces that instance from disk or writes a first save; setters change only memory
 * until SaveData runs. Some setters add rules: OpenDays wraps, CloudEndTime is capped, Box ignores
 * early writes and NoobStep reports to analytics.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

/// <summary>
/// 玩家資料存檔
/// </summary>
public class PlayerData
{
    // 金錢Money
    public string Money;

    // 鑽石Daimond
    public string Daimond;

    // 種子Seed
    public string Seed;

    // 玩家等級Level
    public uint Level;

    // 玩家經驗Exp
    public uint Exp;

    // 累積獲得金額
    public string TotalAwardMoney;

    //小動物雜誌，靜態收取成功的基本%
    public int StaticSeedPer;

    //新手步驟
    public NoobStepName NoobStep;

    //開啟第四個欄位
    public bool IsOpen4Place;

    //開啟第六個欄位
    public bool IsOpen6Place;

    //開啟第九個欄位
    public bool IsOpen9TH;

    //玩家關閉遊戲的時間
    public DateTime CloseTime;

    //開服日期
    public int OpenDays;

    //今日的每日回饋是否有領取
    public bool IsTodayGet;

    //雲霄飛車動畫執行到結束的時間
    public DateTime CloudEndTime;

    //野生動物釋放時間
    public DateTime WildReleaseTime;

    /// <summary>
    /// Nine slots allocated by the constructor; each element starts null until the game fills it.
    /// </summary>
    public AnimalObject[] AnimalObject;

    //箱子裡現在有幾個
    public int Box;

    //累積持有箱子個數
    public int MoneyBuyBoxTimes;

    //Puzzle擁有數
    public List<string> Puzzle;

    //享受時刻累計次數
    public int AllAwardTimes;

    //靜態獲取時間累積次數
    public int AllStaticAwardTimes;

    //靜態獲取時間累積CD比
    public float AllStaticCDTimes;

    //累積靜態獲取金額
    public string SeedAward;

    /// <summary>
    /// Ids appended by ShopMoneyBuyListAdd, duplicates included; only ClearShopMoneyBuyList empties
    /// it.
    /// </summary>
    public List<int> ShopMoneyBuyList;

    /// <summary>
    /// Ids appended by ShopSeedBuyListAdd, duplicates included; only ClearShopSeedBuyList empties
    /// it.
    /// </summary>
    public List<int> ShopSeedBuyList;

    /// <summary>
    /// Three quest slots; each is seeded in the constructor and replaced as a whole through the
    /// matching PlayerDataSystem property.
    /// </summary>
    public QuestObject QuestObject1;

    public QuestObject QuestObject2;
    
    public QuestObject QuestObject3;

    public int QuestFinishTimes;

    /// <summary>
    /// Starts as default(DateTime), which is earlier than any real current time.
    /// </summary>
    public DateTime RanbowFinishTime;

    /// <summary>
    /// Supplies first-run values. Newtonsoft also runs this constructor before it fills fields from
    /// a save, so any field missing from an older save file keeps the value set here.
    /// </summary>
    public PlayerData()
    {
        // Currency strings start as "0" so that the StdBigNumber getters have a number to parse on
        // a fresh save.
        Money = "0";
        Daimond = "0";
        Seed = "0";
        Level = 1;
        TotalAwardMoney = "0";
        NoobStep = NoobStepName.Unlock_1st_Place;
        // All three timestamps start at the current unbiased time, so on a fresh save
        // BackGameTimeSpan is about 0 and the cloud end time has already been reached.
        CloseTime = UnbiasedTime.Instance.Now();
        OpenDays = 1;
        CloudEndTime = UnbiasedTime.Instance.Now();
        WildReleaseTime = UnbiasedTime.Instance.Now();
        AnimalObject = new AnimalObject[9];
        // A new save owns the four tier-1 pieces of animals 1000001 through 1000009, so
        // AnimalNowRank returns at least 1 for each of them from the start.
        Puzzle = new List<string>() { "1000001_1_1", "1000001_1_2", "1000001_1_3", "1000001_1_4", "1000002_1_1",
                                      "1000002_1_2", "1000002_1_3", "1000002_1_4", "1000003_1_1", "1000003_1_2",
                                      "1000003_1_3", "1000003_1_4", "1000004_1_1", "1000004_1_2", "1000004_1_3",
                                      "1000004_1_4", "1000005_1_1", "1000005_1_2", "1000005_1_3", "1000005_1_4",
                                      "1000006_1_1", "1000006_1_2", "1000006_1_3", "1000006_1_4", "1000007_1_1",
                                      "1000007_1_2", "1000007_1_3", "1000007_1_4", "1000008_1_1", "1000008_1_2",
                                      "1000008_1_3", "1000008_1_4", "1000009_1_1", "1000009_1_2", "1000009_1_3",
                                      "1000009_1_4"};
        // Starts at 1.0f instead of the float default of 0.
        AllStaticCDTimes = 1.0f;
        SeedAward = "0";
        ShopMoneyBuyList = new List<int>();
        ShopSeedBuyList = new List<int>();
        QuestObject1 = new QuestObject(1000001, 1);
        QuestObject2 = new QuestObject(1000002, 2);
        QuestObject3 = new QuestObject(1000006, 3);
        RanbowFinishTime = new DateTime();
    }
}

/// <summary>
/// 玩家資料系統
/// </summary>
public class PlayerDataSystem : Singleton<PlayerDataSystem>
{
    /// <summary>
    /// This is the single live save object. LoadData swaps it for a new deserialized instance, so
    /// references to its lists or arrays that callers took before a load point at the old data
    /// afterward.
    /// </summary>
    private PlayerData PlayerData = new PlayerData();
    /// <summary>
    /// The field initializer reads Application.persistentDataPath when the singleton is
    /// constructed.
    /// </summary>
    private string FilePath = Path.Combine(Application.persistentDataPath, "PlayerData.data");

    /// <summary>
    /// When a save file exists, it reads the file, decrypts it and deserializes it. Otherwise it
    /// keeps the constructor defaults and calls SaveData to write them as the first save, unless
    /// the delete flag blocks that.
    /// </summary>
    public void LoadData()
    {
        //判斷是否可還原
        if (File.Exists(FilePath))
        {
            //還原
            using (StreamReader sr = new StreamReader(FilePath))
            {
                string jsonStr = sr.ReadToEnd();
                jsonStr = DecryptString(jsonStr);
                // ObjectCreationHandling.Replace makes the lists and arrays from the file replace
                // the constructor's defaults. With Newtonsoft's default reuse, the saved Puzzle
                // ids would be appended to the 36 default ids and duplicate them.
                this.PlayerData = JsonConvert.DeserializeObject<PlayerData>(jsonStr, new JsonSerializerSettings { ObjectCreationHandling = ObjectCreationHandling.Replace });
            }
        }
        else
        {
            //沒有就建立一個存檔
            SaveData();
        }
    }

    public void SaveData()
    {
        // After DeleteData sets this flag, saves are skipped, so the file just deleted is not
        // written again from the in-memory state.
        if (PlayerPrefsManager.IsDelete) return;
        // FileMode.Create truncates an existing file, so each save fully overwrites the previous
        // one.
        using (FileStream fs = new FileStream(FilePath, FileMode.Create))
        {
            using (StreamWriter sw = new StreamWriter(fs))
            {
                var jsonStr = JsonConvert.SerializeObject(PlayerData);
                jsonStr = EncryptString(jsonStr);
                sw.Write(jsonStr);
            }
        }
    }

    /// <summary>
    /// Deletes the file and sets the flag only when the file exists. The in-memory PlayerData is
    /// left as it is.
    /// </summary>
    public void DeleteData()
    {
        if (File.Exists(FilePath))
        {
            File.Delete(FilePath);
            PlayerPrefsManager.IsDelete = true;
            UnityEngine.Debug.Log("Player Data Delete");
        }
    }

    #region  **********  Private Methods  **********  
    /// <summary>
    /// Encodes the JSON as ASCII bytes and encrypts them with DES in the provider's default CBC
    /// mode with PKCS7 padding. It returns uppercase hex, two characters per byte. DES takes only
    /// 8-byte keys and IVs, and DecryptString must use the same key and IV strings to read the text
    /// back.
    /// </summary>
    private static string EncryptString(string source)
    {
        string sKey = "ChangeMe";
        string sIV = "ChangeIV";

        using DESCryptoServiceProvider DES = new DESCryptoServiceProvider();
        DES.Key = ASCIIEncoding.ASCII.GetBytes(sKey);
        DES.IV = ASCIIEncoding.ASCII.GetBytes(sIV);
        byte[] sourceByteArray = ASCIIEncoding.ASCII.GetBytes(source);

        using ICryptoTransform ct = DES.CreateEncryptor();
        byte[] byt = ct.TransformFinalBlock(sourceByteArray, 0, sourceByteArray.Length);

        // BitConverter renders bytes 0x1F, 0xA0 as "1F-A0"; removing the dashes gives "1FA0", the
        // form DecryptString parses.
        return BitConverter.ToString(byt).Replace("-", string.Empty);
    }

    /// <summary>
    /// Reverses EncryptString: it turns each pair of hex characters back into one byte, decrypts
    /// with the same key and IV, and decodes the result as ASCII JSON.
    /// </summary>
    private static string DecryptString(string encrypt)
    {
        string sKey = "ChangeMe";
        string sIV = "ChangeIV";

        using DESCryptoServiceProvider DES = new DESCryptoServiceProvider();
        DES.Key = ASCIIEncoding.ASCII.GetBytes(sKey);
        DES.IV = ASCIIEncoding.ASCII.GetBytes(sIV);
        // Two hex characters make one byte; integer division drops a trailing odd character, so a
        // 5-character string gives 2 bytes.
        byte[] encryptByteArray = new byte[encrypt.Length / 2];
        int index = 0;
        for (int i = 0; i < encrypt.Length / 2; i++)
        {
            // index moves two characters per loop, so "1FA0" becomes 0x1F and then 0xA0. A
            // character that is not hex makes byte.Parse throw.
            encryptByteArray[i] = byte.Parse(encrypt[index].ToString() + encrypt[(index + 1)].ToString(), System.Globalization.NumberStyles.HexNumber);
            index = index + 2;
        }
        using ICryptoTransform ct = DES.CreateDecryptor();
        // TransformFinalBlock removes the padding that EncryptString added before the bytes are
        // turned back into text.
        byte[] byt = ct.TransformFinalBlock(encryptByteArray, 0, encryptByteArray.Length);

        return ASCIIEncoding.ASCII.GetString(byt);
    }
    #endregion

    #region  **********  Money  **********  
    //金錢
    public BigNumber.StdBigNumber Money
    {
        // Builds a new StdBigNumber from the stored string on every read. Changing the returned
        // value has no effect on the save until it is assigned back through the setter, which
        // stores value.ToString().
        get
        {
            return new BigNumber.StdBigNumber(PlayerData.Money);
        }
        set
        {
            PlayerData.Money = value.ToString();
        }
    }
    #endregion

    #region  **********  Daimond  **********  
    //鑽石
    public BigNumber.StdBigNumber Daimond
    {
        get
        {
            return new BigNumber.StdBigNumber(PlayerData.Daimond);
        }
        set
        {
            PlayerData.Daimond = value.ToString();
        }
    }
    #endregion

    #region  **********  Seed  **********  
    //種子
    public BigNumber.StdBigNumber Seed
    {
        get
        {
            return new BigNumber.StdBigNumber(PlayerData.Seed);
        }
        set
        {
            PlayerData.Seed = value.ToString();
        }
    }
    #endregion

    #region  **********  Level  **********  
    //玩家等級Level
    public uint Level
    {
        get
        {
            return PlayerData.Level;
        }
        set
        {
            PlayerData.Level = value;
        }
    }
    #endregion

    #region  **********  Exp  **********  
    //玩家經驗Exp
    public uint Exp
    {
        get
        {
            return PlayerData.Exp;
        }
        set
        {
            PlayerData.Exp = value;
        }
    }
    #endregion

    #region  **********  TotalAwardMoney  **********  
    //玩家累積獲得金額
    public BigNumber.StdBigNumber TotalAwardMoney
    {
        get
        {
            return new BigNumber.StdBigNumber(PlayerData.TotalAwardMoney);
        }
        set
        {
            PlayerData.TotalAwardMoney = value.ToString();
        }
    }
    #endregion

    #region  **********  StaticSeedPer  **********  
    //靜態獲得種子浮動值
    public int StaticSeedPer
    {
        get
        {
            return PlayerData.StaticSeedPer;
        }
        set
        {
            PlayerData.StaticSeedPer = value;
        }
    }
    #endregion

    #region  **********  NoobStep  **********  
    //新手教學步驟
    public NoobStepName NoobStep
    {
        get
        {
            return PlayerData.NoobStep;
        }
        set
        {
            PlayerData.NoobStep = value;
            // Every assignment sends the step to analytics, even when the step is unchanged.
            AnalyticsManager.SendNoobStep();
        }
    }
    #endregion

    #region  **********  IsOpen9TH  **********
    public bool IsOpen9TH
    {
        get
        {
            return PlayerData.IsOpen9TH;
        }
        set
        {
            PlayerData.IsOpen9TH = value;
        }
    }
    #endregion

    #region  **********  CloseTime  **********
    //玩家關閉遊戲的時間
    public DateTime CloseTime
    {
        get
        {
            return PlayerData.CloseTime;
        }
        set
        {
            PlayerData.CloseTime = value;
        }
    }
    #endregion

    #region  **********  OpenDays  **********  
    public int OpenDays
    {
        get
        {
            return PlayerData.OpenDays;
        }
        set
        {
            PlayerData.OpenDays = value;
            // Values above 14 wrap to 1, so setting 15 stores 1. Zero and negative values are
            // stored as given.
            if (PlayerData.OpenDays > 14)
                PlayerData.OpenDays = 1;
        }
    }
    #endregion

    #region  **********  CloudEndTime  **********
    //雲霄飛車跑的時間
    public DateTime CloudEndTime
    {
        get
        {
            return PlayerData.CloudEndTime;
        }
        set
        {
            PlayerData.CloudEndTime = value;
            // Seconds from now until the stored end time; a time already in the past gives a
            // negative span and is kept unchanged.
            int spanTime = (int)new System.TimeSpan(PlayerData.CloudEndTime.Ticks - UnbiasedTime.Instance.Now().Ticks).TotalSeconds;
            // 115200 seconds is 32 hours, so an end time 40 hours ahead (144000 seconds) is pulled
            // back to now plus 32 hours. Exactly 32 hours ahead also resets to now plus 32 hours.
            if (spanTime >= 115200)
                PlayerData.CloudEndTime = UnbiasedTime.Instance.Now().AddHours(32); //增加 32 小時
        }
    }
    /// <summary>
    /// Whole seconds since CloseTime, measured with the unbiased clock; a close 2 hours ago gives
    /// 7200.
    /// </summary>
    public int BackGameTimeSpan() => (int)new System.TimeSpan(UnbiasedTime.Instance.Now().Ticks - CloseTime.Ticks).TotalSeconds;
    #endregion

    #region  **********  IsTodayGet  **********  
    public bool IsTodayGet
    {
        get
        {
            return PlayerData.IsTodayGet;
        }
        set
        {
            PlayerData.IsTodayGet = value;
        }
    }
    #endregion

    #region  **********  WildReleaseTime  **********
    //野生動物釋放時間
    public DateTime WildReleaseTime
    {
        get
        {
            return PlayerData.WildReleaseTime;
        }
        set
        {
            PlayerData.WildReleaseTime = value;
        }
    }
    #endregion

    #region  **********  AnimalObject  **********
    //動物存檔
    public AnimalObject[] AnimalObject
    {
        get
        {
            return PlayerData.AnimalObject;
        }
        set
        {
            PlayerData.AnimalObject = value;
        }
    }
    #endregion

    #region  **********  IsOpen6Place  **********
    //解鎖第 6 個欄位
    public bool IsOpen6Place
    {
        get
        {
            return PlayerData.IsOpen6Place;
        }
        set
        {
            PlayerData.IsOpen6Place = value;
        }
    }
    #endregion

    #region  **********  IsOpen4Place  **********
    //解鎖第 4 個欄位
    public bool IsOpen4Place
    {
        get
        {
            return PlayerData.IsOpen4Place;
        }
        set
        {
            PlayerData.IsOpen4Place = value;
        }
    }
    #endregion

    #region  **********  Box  **********  
    public int Box
    {
        get
        {
            return PlayerData.Box;
        }
        set
        {
            // Writes are silently dropped until the tutorial step reaches Killer_Bee_1st in enum
            // order and the ninth slot is open.
            if (NoobStep < NoobStepName.Killer_Bee_1st)
                return;

            if (IsOpen9TH == false)
                return;

            // Only an increase notifies the quest page and the tips system. A decrease or an equal
            // value is stored without notice.
            if (PlayerData.Box < value)
            {
                //增加到雜誌上
                UIPage<QuestPage>.Instance.AddMagazine();
                SingletonMono<TipsSystem>.Instance.AddTipsBox();
            }
            PlayerData.Box = value;
        }
    }
    #endregion

    #region  **********  MoneyBuyBoxTimes  **********  
    public int MoneyBuyBoxTimes
    {
        get
        {
            return PlayerData.MoneyBuyBoxTimes;
        }
        set
        {
            PlayerData.MoneyBuyBoxTimes = value;
        }
    }
    #endregion

    #region  **********  PuzzleID  **********  
    /// <summary>
    /// A null or empty id returns at once with no popup. A new id is stored. An id already owned is
    /// not stored again and gives 3 diamonds instead. The popup, when shown, is told whether the
    /// piece was a repeat.
    /// </summary>
    public void AddPuzzle(string id, bool show = true)
    {
        if (string.IsNullOrEmpty(id))
            return;

        bool isContain = PlayerData.Puzzle.Contains(id);
        if (!isContain)
        {
            Debug.Log(id);
            PlayerData.Puzzle.Add(id);
        }
        else
        {
            Debug.Log(id + " Is reapeat");
            //因為是重複，所以換給它鑽石
            SingletonMono<GameMainSystem>.Instance.Daimond += 3;
        }

        if (show)
            SingletonMono<PopupPagePuzzle>.Instance.ShowGetPuzzle(id, isContain);
    }

    /// <summary>
    /// Runs the same new-or-repeat handling as AddPuzzle for each id and then shows one combined
    /// popup. Unlike AddPuzzle, it does not skip null or empty ids.
    /// </summary>
    public void AddMultiPuzzle(string[] id)
    {
        // The repeat flags have three slots, so callers pass at most three ids. The flags line up
        // with id by index for the popup.
        bool[] isRepeat = new bool[3];
        for (int i = 0; i < id.Length; i++)
        {
            if (!PlayerData.Puzzle.Contains(id[i]))
            {
                Debug.Log(id[i]);
                PlayerData.Puzzle.Add(id[i]);
                isRepeat[i] = false;
            }
            else
            {
                Debug.Log(id[i] + " Is reapeat");
                //因為是重複，所以換給它鑽石
                SingletonMono<GameMainSystem>.Instance.Daimond += 3;
                isRepeat[i] = true;
            }
        }

        SingletonMono<PopupPagePuzzleMulti>.Instance.ShowGetPuzzle(id, isRepeat);
    }

    /// <summary>
    /// Returns the live list, not a copy; adding to it changes the save directly.
    /// </summary>
    public List<string> Puzzle => PlayerData.Puzzle;

    /// <summary>
    /// 計算動物現在的階段
    /// </summary>
    /// <param name="id">動物編號 e.g. 1000001</param>
    /// <returns></returns>
    public byte AnimalNowRank(int id)
    {
        // Counts the tiers completed in a row, from 0 to 5. Tiers 1 and 2 need 4 pieces, and tiers
        // 3, 4 and 5 need 9, 16 and 25. It stops at the first missing piece, so a complete tier 3
        // counts for nothing while tier 2 has gaps.
        string strID = id.ToString();
        //1階
        for (int i = 1; i <= 4; i++)
        {
            // The piece id is built as "id_tier_piece", so animal 1000003 needs "1000003_1_1"
            // through "1000003_1_4" for tier 1.
            if (!PlayerData.Puzzle.Contains(string.Format("{0}_1_{1}", strID, i.ToString())))
                return 0;
        }

        //2階
        for (int i = 1; i <= 4; i++)
        {
            if (!PlayerData.Puzzle.Contains(string.Format("{0}_2_{1}", strID, i.ToString())))
                return 1;
        }

        //3階
        for (int i = 1; i <= 9; i++)
        {
            if (!PlayerData.Puzzle.Contains(string.Format("{0}_3_{1}", strID, i.ToString())))
                return 2;
        }

        //4階
        for (int i = 1; i <= 16; i++)
        {
            if (!PlayerData.Puzzle.Contains(string.Format("{0}_4_{1}", strID, i.ToString())))
                return 3;
        }

        //5階
        for (int i = 1; i <= 25; i++)
        {
            // Reaching the end means all 25 tier-5 pieces are present, so the method returns 5.
            if (!PlayerData.Puzzle.Contains(string.Format("{0}_5_{1}", strID, i.ToString())))
                return 4;
        }

        //6階
        return 5;
    }
    #endregion

    #region  **********  AllAwardTimes  **********  
    //享受時刻累積次數
    public int AllAwardTimes
    {
        get
        {
            return PlayerData.AllAwardTimes;
        }
        set
        {
            PlayerData.AllAwardTimes = value;
        }
    }
    #endregion

    #region  **********  AllStaticAwardTimes  **********  
    //靜態獲取時間累積次數
    public int AllStaticAwardTimes
    {
        get
        {
            return PlayerData.AllStaticAwardTimes;
        }
        set
        {
            PlayerData.AllStaticAwardTimes = value;
        }
    }
    #endregion

    #region  **********  AllStaticCDTimes  **********  
    public float AllStaticCDTimes
    {
        get
        {
            return PlayerData.AllStaticCDTimes;
        }
        set
        {
            PlayerData.AllStaticCDTimes = value;
        }
    }
    #endregion

    #region  **********  SeedAward  **********  
    public BigNumber.StdBigNumber SeedAward
    {
        get
        {
            return new BigNumber.StdBigNumber(PlayerData.SeedAward);
        }
        set
        {
            PlayerData.SeedAward = value.ToString();
        }
    }
    #endregion

    #region  **********  ShopMoneyBuyList  **********  
    /// <summary>
    /// Appends without checking for duplicates.
    /// </summary>
    public void ShopMoneyBuyListAdd(int id)
    {
        PlayerData.ShopMoneyBuyList.Add(id);
    }

    /// <summary>
    /// Returns the live list, so callers' changes go straight into the save.
    /// </summary>
    public List<int> GetShopMoneyBuyList() => PlayerData.ShopMoneyBuyList;

    public void ClearShopMoneyBuyList() => PlayerData.ShopMoneyBuyList.Clear();
    #endregion

    #region  **********  ShopSeedBuyList  **********  
    public void ShopSeedBuyListAdd(int id)
    {
        PlayerData.ShopSeedBuyList.Add(id);
    }

    /// <summary>
    /// Returns the live list, so callers' changes go straight into the save.
    /// </summary>
    public List<int> GetShopSeedBuyList() => PlayerData.ShopSeedBuyList;

    public void ClearShopSeedBuyList() => PlayerData.ShopSeedBuyList.Clear();
    #endregion

    #region  **********  QuestObject1  **********  
    public QuestObject QuestObject1
    {
        get
        {
            return PlayerData.QuestObject1;
        }
        set
        {
            PlayerData.QuestObject1 = value;
        }
    }
    #endregion

    #region  **********  QuestObject2  **********  
    public QuestObject QuestObject2
    {
        get
        {
            return PlayerData.QuestObject2;
        }
        set
        {
            PlayerData.QuestObject2 = value;
        }
    }
    #endregion

    #region  **********  QuestObject3  **********  
    public QuestObject QuestObject3
    {
        get
        {
            return PlayerData.QuestObject3;
        }
        set
        {
            PlayerData.QuestObject3 = value;
        }
    }
    #endregion

    #region  **********  QuestFinishTimes  **********  
    public int QuestFinishTimes
    {
        get
        {
            return PlayerData.QuestFinishTimes;
        }
        set
        {
            PlayerData.QuestFinishTimes = value;
        }
    }
    #endregion

    #region  **********  RanbowFinishTime  **********  
    public DateTime RanbowFinishTime
    {
        get
        {
            return PlayerData.RanbowFinishTime;
        }
        set
        {
            PlayerData.RanbowFinishTime = value;
        }
    }
    #endregion
}
