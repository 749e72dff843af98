/*
 * Holds per-session level state: the mini-game data for the current level, a completion rate built
 * from break counts, and the list of up to four items offered for the level. Call
 * SetCurLevelGameGld before BreakForCompleteRate, because the rate step divides by the chosen
 * data's item count. The item list is built on first read and kept until CleanLevelItemBaseDatas
 * empties it.
 */
using BigInteger = System.Numerics.BigInteger;
using System.Collections.Generic;
using System;

public class GameLevelData
{
    private static GameLevelData _GameLevelData;

    public static GameLevelData Instantiate
    {
        get
        {
            if(_GameLevelData == null)
            {
                _GameLevelData = new GameLevelData();
            }
            return _GameLevelData;
        }
    }

    private MiniGameGLD m_CurLevelGameGLD;
    public MiniGameGLD CurLevelGameGld => m_CurLevelGameGLD;

    public int m_MiniGamePlayTime;
    public int m_PlayGameClickCount;

    public void SetCurLevelGameGld()
    {
        m_CurLevelGameGLD = GameGLDData.Instantiate.GetMiniGameDatas(GameRecordData.Instantiate.CurLevel);
        if (m_CurLevelGameGLD == null)
        {
            // When the current level has no mini-game data, a random level from 50 to 99 with the
            // same remainder mod 5 is used instead (Range excludes the upper int bound). For level
            // 123 the remainder is 3, so the pick is one of 53, 58 and so on up to 98.
            int level=UnityEngine.Random.Range(50, 100);
            while(level%5!=GameRecordData.Instantiate.CurLevel%5)
            {
                level = UnityEngine.Random.Range(50, 100);
            }
            m_CurLevelGameGLD = GameGLDData.Instantiate.GetMiniGameDatas(level);
        }
    }


    float _CompleteRate = 0;
    public float CompleteRate 
    { 
        get => _CompleteRate;
        set
        {
            _CompleteRate = value;
            // Setting the rate to 0 also zeroes BreakCount, so a reset starts a fresh count; the
            // update event fires on every set.
            if(_CompleteRate==0)
            {
                BreakCount = 0;
            }
            GameActionLibrary.OnCompleteRateUpdate();
        }
    }
    public int BreakCount;
    public void BreakForCompleteRate()
    {
        BreakCount++;
        GameTaskRecordData.Instantiate.DialyBreakCount++;
        // With itemCount 20, each break adds 0.05 and the rate reaches about 1.0 after 20 breaks,
        // subject to float rounding.
        CompleteRate += 1 / (float)this.CurLevelGameGld.itemCount;
    }

    List<BreakItemBaseData> m_curLevelItemBaseDatas = new List<BreakItemBaseData>();
    public List<BreakItemBaseData> CurLevelItemBaseDatas
    {
        get
        {
           // The list is built only while it is empty, so an empty result is rebuilt on the next
           // read.
           if(m_curLevelItemBaseDatas.Count==0)
            {
                if(GameData.Instantiate.TestDebug)
                {
                    for (int i = 0; i < GameData.Instantiate.DebugItemIds.Count; i++)
                    {
                        m_curLevelItemBaseDatas.Add(GameGLDData.Instantiate.BreakItemDatas.GetItemBaseData(GameData.Instantiate.DebugItemIds[i]));
                    }
                }
                else
                {
                    m_curLevelItemBaseDatas.Add(GameGLDData.Instantiate.BreakItemDatas.GetItemBaseData(GameItemRecordData.Instantiate.CurUnlockItemIds));
                    List<BreakItemBaseData> NoUnlockItemDatas = new List<BreakItemBaseData>();
                    // Older ids run from 1 up to the one before the current unlock. Never-used
                    // ones fill slots up to four and have their flag cleared; the rest join a
                    // random pool. With unlock 6 and ids 2 and 4 never used, the list becomes 6,
                    // 2, 4, and one of 1, 3, 5 is drawn.
                    for (int i = 1; i < GameItemRecordData.Instantiate.CurUnlockItemIds; i++)
                    {
                        if (GameItemRecordData.Instantiate.GetItemNeverUse(i) && m_curLevelItemBaseDatas.Count < 4)
                        {
                            m_curLevelItemBaseDatas.Add(GameGLDData.Instantiate.BreakItemDatas.GetItemBaseData(i));
                            GameItemRecordData.Instantiate.SetItemNeverUse(i, 0);
                        }
                        else
                        {
                            NoUnlockItemDatas.Add(GameGLDData.Instantiate.BreakItemDatas.GetItemBaseData(i));
                        }
                    }
                    while (m_curLevelItemBaseDatas.Count < 4 && NoUnlockItemDatas.Count != 0)
                    {
                        BreakItemBaseData itemBaseData = NoUnlockItemDatas[UnityEngine.Random.Range(0, NoUnlockItemDatas.Count)];
                        m_curLevelItemBaseDatas.Add(itemBaseData);
                        // Removing each pick from the pool keeps the chosen items distinct.
                        NoUnlockItemDatas.Remove(itemBaseData);
                    }
                }
            }
            return m_curLevelItemBaseDatas;
        }
    }

    public void CleanLevelItemBaseDatas()
    {
        m_curLevelItemBaseDatas.Clear();
    }

   
}
