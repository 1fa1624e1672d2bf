/*
 * Draws a random puzzle-piece id only from the tier that each animal is collecting now. For each
 * animal id in the animal table, AnimalNowRank plus one gives that tier, and tiers above 4 are
 * skipped. GetRankPuzzle or GetRankPuzzleNoRepeat builds the candidate ids in the save's
 * "id_tier_piece" form, and one is picked uniformly, or an empty string comes back when none
 * remain.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PuzzleSystem
{
    public PuzzleSystem()
    {

    }

    /// <summary>
    /// 1 ~ 4 階(排除5階)
    /// 每階都可出現
    /// </summary>
    /// <returns></returns>
    public static string PuzzleLotteryReturn()
    {
        var rankPuzzle = new List<string>();
        for (int i = 0; i < SingletonTable<AnimalTable, AnimalData>.Instance.ListID.Count; i++)
        {
            // Adding one turns the count of completed tiers into the tier being collected; an
            // animal with only tier 1 done gets 2.
            int nowRank = Singleton<PlayerDataSystem>.Instance.AnimalNowRank(SingletonTable<AnimalTable, AnimalData>.Instance.ListID[i]) + 1;  // 顯示的是目前的階段
            // An animal with tier 4 complete has nowRank 5 and adds no candidates.
            if (nowRank <= 4)  //只要在4以下的階段，那就都可以再抽啦！
                rankPuzzle.AddRange(GetRankPuzzle(SingletonTable<AnimalTable, AnimalData>.Instance.ListID[i], nowRank));
        }

        // Random.Range with int arguments excludes the upper bound, so every index from 0 to Count
        // minus 1 can be chosen.
        if (rankPuzzle.Count <= 0)
            return string.Empty;
        else
            return rankPuzzle[UnityEngine.Random.Range(0, rankPuzzle.Count)];
    }

    /// <summary>
    /// 1 ~ 4 階(排除5階)
    /// 每階都可出現，且每個puzzle不可重複
    /// </summary>
    /// <returns></returns>
    public static string PuzzleLotteryNoRepeatReturn()
    {
        var rankPuzzle = new List<string>();
        for (int i = 0; i < SingletonTable<AnimalTable, AnimalData>.Instance.ListID.Count; i++)
        {
            // Owned pieces are left out of the pool here, so a non-empty result is always a piece
            // the player lacks.
            int nowRank = Singleton<PlayerDataSystem>.Instance.AnimalNowRank(SingletonTable<AnimalTable, AnimalData>.Instance.ListID[i]) + 1;  // 顯示的是目前的階段
            if (nowRank <= 4)  //只要在4以下的階段，那就都可以再抽啦！
                rankPuzzle.AddRange(GetRankPuzzleNoRepeat(SingletonTable<AnimalTable, AnimalData>.Instance.ListID[i], nowRank));
        }

        if (rankPuzzle.Count <= 0)
            return string.Empty;
       else
            return rankPuzzle[UnityEngine.Random.Range(0, rankPuzzle.Count)];
    }

    /// <summary>
    /// 指定動物，1 ~ 4 階(排除5階)
    /// 每階都可出現，且每個puzzle不可重複
    /// </summary>
    /// <returns></returns>
    public static string PuzzleLotteryNoRepeatReturn(int id)
    {
        var rankPuzzle = new List<string>();
        int nowRank = Singleton<PlayerDataSystem>.Instance.AnimalNowRank(id) + 1;  // 顯示的是目前的階段
        if (nowRank <= 4)  //只要在4以下的階段，那就都可以再抽啦！
            rankPuzzle.AddRange(GetRankPuzzleNoRepeat(id, nowRank));

        // An empty string means that animal is past tier 4 or already owns every piece of its
        // current tier.
        if (rankPuzzle.Count <= 0)
            return string.Empty;
        else
            return rankPuzzle[UnityEngine.Random.Range(0, rankPuzzle.Count)];
    }

    #region  **********  私用方法 GetRankPuzzle  **********  
    /// <summary>
    /// 取得拼圖
    /// </summary>
    /// <param name="id">動物編號 e.g. 1000001</param>
    /// <param name="rank">拼圖階級</param>
    /// <returns></returns>
    private static List<string> GetRankPuzzle(int id, int rank)
    {
        // Builds every piece of the tier, owned or not. A draw from this list can therefore repeat
        // a piece, which AddPuzzle turns into diamonds.
        var rankPuzzle = new List<string>();
        //若是1階，則是表示第一階還沒湊齊，所以是有i的4種可能
        //rank的乘方，表示第rank階需要幾張圖(1×1=1、2×2=4...)
        for (int count = (rank == 1) ? 4 : (rank * rank), i = 1; i <= count; i++)
        {
            // Animal 1000002 at tier 3 gives "1000002_3_1" through "1000002_3_9", matching the
            // piece counts that AnimalNowRank checks.
            var str = string.Format("{0}_{1}_{2}", id.ToString(), rank.ToString(), i.ToString());
            rankPuzzle.Add(str);
        }

        return rankPuzzle;
    }
    #endregion

    #region  **********  私用方法 GetRankPuzzleNoRepeat  **********  
    private static List<string> GetRankPuzzleNoRepeat(int id, int rank)
    {
        var rankPuzzle = new List<string>();
        //若是1階，則是表示第一階還沒湊齊，所以是有i的4種可能
        //rank的乘方，表示第rank階需要幾張圖(1×1=1、2×2=4...)
        for (int count = (rank == 1) ? 4 : (rank * rank), i = 1; i <= count; i++)
        {
            var str = string.Format("{0}_{1}_{2}", id.ToString(), rank.ToString(), i.ToString());
            // Skips pieces the save already holds.
            if (!Singleton<PlayerDataSystem>.Instance.Puzzle.Contains(str))
                rankPuzzle.Add(str);
        }

        return rankPuzzle;
    }
    #endregion
}
