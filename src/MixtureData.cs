/*
 * Keeps a process-wide singleton list of merge pieces, each a hammer level at a view slot, and
 * writes every change into GameToolRecordData by slot index, with 0 marking an emptied slot.
 * Adding, removing, swapping or merging pieces ends by recomputing the minimum gold per second
 * over all pieces; moving a piece with ResetMixtureItemData does not. Merging two pieces of equal
 * level below MaxLevel removes the first and raises the second.
 */
using System.Collections.Generic;
using System.Numerics;

public class MixtureGameData
{
    //单例类
    private static MixtureGameData _MixtureGameData;

    /// <summary>
    /// 当前关卡最大的碎片等级
    /// </summary>
    private const int MaxLevel = 50;

    //提供实例化方法
    public static MixtureGameData Instantiate
    {
        get
        {
            if (_MixtureGameData == null)
            {
                _MixtureGameData = new MixtureGameData();
            }
            return _MixtureGameData;
        }
    }

    private List<MixtureItemData> m_MixtureItemDatas = new List<MixtureItemData>();
    public List<MixtureItemData> MixtureItemDatas
    {
        get
        {
            return m_MixtureItemDatas;
        }
    }

    private bool m_HaveEmptyToolView = true;
    public bool HaveEmptyToolView
    {
        get;
        set;
    }

    /// <summary>
    /// 按照位置获取碎片数据
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public MixtureItemData GetMixtureItemData(MixtureViewIndex index)
    {
        foreach (var data in MixtureItemDatas)
        {
            if (data.m_Index == index)
            {
                return data;
            }
        }
        return null;
    }

    /// <summary>
    /// 添加该等级的碎片数据
    /// </summary>
    public void AddMixtureItemData(MixtureViewIndex index, int level)
    {
        MixtureItemData data = new MixtureItemData();
        data.HammerLevel = level;
        data.m_Index = index;
        // The slot is not checked for an existing piece, so its record is overwritten and the list
        // gains another entry either way.
        GameToolRecordData.Instantiate.SetToolViewLevel((int)index, level);
        MixtureItemDatas.Add(data);
        SetMinSpeedGlod();
    }

    /// <summary>
    /// 直接改变目标碎片数据
    /// </summary>
    public void ResetMixtureItemData(MixtureItemData data, MixtureViewIndex index)
    {
        //清除之前的索引数据
        GameToolRecordData.Instantiate.SetToolViewLevel((int)data.m_Index, 0);

        // The old slot is cleared before m_Index changes, because the clear uses the old index.
        // The piece stays in the list and the gold rate is not recomputed.
        data.m_Index = index;
        //存储索引数据
        GameToolRecordData.Instantiate.SetToolViewLevel((int)data.m_Index, data.HammerLevel);
    }

    /// <summary>
    /// 替换碎片数据
    /// </summary>
    public ReplaceResult ReplaceMixtureItemData(MixtureItemData data1, MixtureItemData data2)
    {
        ReplaceResult result = ReplaceResult.Error;
        if (data1 != null && data2 != null)
        {
            // Example: two level-5 pieces merge into one level-6 piece in data2's slot. Two
            // level-50 pieces, or pieces of levels 5 and 6, are swapped instead.
            if (data1.HammerLevel == data2.HammerLevel && data1.HammerLevel != MaxLevel)
            {
                //保存等级数据
                RemoveMixtureItemData(data1);
                // RemoveMixtureItemData has already recomputed gold without data1, and the call
                // after the branch recomputes it again with the raised level.
                data2.HammerLevel++;

                //合成成功荣誉加1
                GameRecordData.Instantiate.GameMixHummerCount++;
                GameToolRecordData.Instantiate.SetToolViewLevel((int)data2.m_Index, data2.HammerLevel);
                // OnMaxLevelChange fires only when the merge reaches a new highest level.
                if (GameToolRecordData.Instantiate.CurToolMaxLevel < data2.HammerLevel)
                {
                    GameToolRecordData.Instantiate.CurToolMaxLevel = data2.HammerLevel;
                    GameActionLibrary.OnMaxLevelChange();
                }

                //完成每日任务
                GameTaskRecordData.Instantiate.DialyMixCount++;

                GameTalkingDataControl.TrackMixHummerEvent(data2.HammerLevel);

                result = ReplaceResult.Mixture;
            }
            else
            {
                // A swap exchanges the two slot indexes and rewrites both records, while each
                // piece keeps its own level.
                MixtureViewIndex index = data1.m_Index;

                data1.m_Index = data2.m_Index;
                data2.m_Index = index;
                //存储新的碎片数据
                GameToolRecordData.Instantiate.SetToolViewLevel((int)data1.m_Index, data1.HammerLevel);
                GameToolRecordData.Instantiate.SetToolViewLevel((int)data2.m_Index, data2.HammerLevel);
                result = ReplaceResult.Replace;
            }

            SetMinSpeedGlod();
        }
        return result;
    }

    /// <summary>
    /// 移除碎片数据
    /// </summary>
    public void RemoveMixtureItemData(MixtureItemData data)
    {
        MixtureItemDatas.Remove(data);

        //清除之前的索引数据
        GameToolRecordData.Instantiate.SetToolViewLevel((int)data.m_Index, 0);

        SetMinSpeedGlod();
    }

    /// <summary>
    /// 计算碎片落地产生的最小每秒金币产出
    /// </summary>
    private void SetMinSpeedGlod()
    {
        // BigInteger keeps the sum from overflowing. Each piece's GoldPerSecond string is parsed
        // and multiplied by GlodSpeed, and an empty list stores 0.
        BigInteger goldPerSecond = 0;
        foreach (var data in MixtureItemDatas)
        {
            ToolItemBaseData itemData = GameGLDData.Instantiate.ToolItemDatas.GetToolBaseData(data.HammerLevel);
            goldPerSecond += BigInteger.Parse(itemData.GoldPerSecond) * GameData.Instantiate.GlodSpeed;
        }

        GameGlodRecordData.Instantiate.MinSpeedGlod = goldPerSecond;
    }
}

/// <summary>
/// 碎片数据
/// </summary>
public class MixtureItemData
{
    /// <summary>
    /// 本次关卡中碎片的位置
    /// </summary>
    public MixtureViewIndex m_Index;

    /// <summary>
    /// 碎片等级
    /// </summary>
    public int HammerLevel;
}
