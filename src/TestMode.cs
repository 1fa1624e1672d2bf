/*
 * Wires debug buttons that add large amounts of money, diamonds and seeds when the inspector's
 * test flag is set. When the flag is off, it shows four mask objects instead and registers no
 * handlers.
 */
using UnityEngine;

public class TestMode : MonoBehaviour
{

    /// <summary>是測試模式嗎？</summary>
    [SerializeField]
    private bool IsTestMode;
    /// <summary>加錢</summary>
    [SerializeField]
    private GameObject CheatAddMoney;
    /// <summary>加鑽石</summary>
    [SerializeField]
    private GameObject CheatAddDaimond;
    /// <summary>加種子</summary>
    [SerializeField]
    private GameObject CheatAddSeed;
    /// <summary>遮罩1用</summary>
    [SerializeField]
    private GameObject GameObjectMask1;
    /// <summary>遮罩2用</summary>
    [SerializeField]
    private GameObject GameObjectMask2;
    /// <summary>遮罩3用</summary>
    [SerializeField]
    private GameObject GameObjectMask3;
    /// <summary>遮罩4用</summary>
    [SerializeField]
    private GameObject GameObjectMask4;


    // Use this for initialization
    void Start()
    {
        // 如果不是測試模式，主動顯示遮罩
        if (IsTestMode == false)
        {
            // All four masks must be assigned in the inspector. Returning here means the cheat
            // buttons get no click handlers.
            GameObjectMask1.SetActive(true);
            GameObjectMask2.SetActive(true);
            GameObjectMask3.SetActive(true);
            GameObjectMask4.SetActive(true);
            return;
        }

        // The handlers are added with +=, so running Start again on the same buttons would stack
        // duplicate handlers.
        EventTriggerListener.Get(CheatAddMoney).onClick += CheatMoney;
        EventTriggerListener.Get(CheatAddDaimond).onClick += CheatDaimond;
        EventTriggerListener.Get(CheatAddSeed).onClick += CheatSeed;
    }

    
    // Update is called once per frame
    void Update()
    {

    }

    #region  **********  私用方法  **********  
    private void CheatMoney(GameObject gameObject)
    {
        // Adds one fixed very large amount, parsed from a decimal string, through GameMainSystem
        // rather than PlayerDataSystem.
        SingletonMono<GameMainSystem>.Instance.Money += new BigNumber.StdBigNumber("10000000000000000000000000000000000000000000000000000000000");
    }

    private void CheatDaimond(GameObject gameObject)
    {
        SingletonMono<GameMainSystem>.Instance.Daimond += new BigNumber.StdBigNumber("10000000000000000000000000000000000000000000000000000000000");
    }

    private void CheatSeed(GameObject gameObject)
    {
        SingletonMono<GameMainSystem>.Instance.Seed += new BigNumber.StdBigNumber("10000000000000000000000000000000000000000000000000000000000");
    }
    #endregion
}
