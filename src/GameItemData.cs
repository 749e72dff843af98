/*
 * Provides one lazily created GameItemData. Its first access fills a list of four item categories,
 * each pairing a category id with a name. It also maps an item id to a tier value of 1, 5 or 10.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameItemData
{
    static GameItemData _GameItemData;

    public static GameItemData Instantiate
    {
        get
        {
            if (_GameItemData == null)
            {
                _GameItemData = new GameItemData();
                // init runs only here, right after construction, so the category list is filled
                // exactly once.
                _GameItemData.init();
            }
            return _GameItemData;
        }
    }

    List<ItemCategoryData> m_ItemCategoryDatas = new List<ItemCategoryData>();

    /// <summary>
    /// Returns the live list, so adding or removing entries changes the categories every caller
    /// sees.
    /// </summary>
    public List<ItemCategoryData> ItemCategoryDatas
    {
        get
        {
            return m_ItemCategoryDatas;
        }
    }

    void init()
    {
        ItemCategoryData categoryData = new ItemCategoryData();
        categoryData.m_CategoryId = ItemCategoryId.Category_001;
        categoryData.CategoryName = "GLASS_001";
        ItemCategoryDatas.Add(categoryData);

        categoryData = new ItemCategoryData();
        categoryData.m_CategoryId = ItemCategoryId.Category_002;
        categoryData.CategoryName = "GLASS_002";
        ItemCategoryDatas.Add(categoryData);

        categoryData = new ItemCategoryData();
        categoryData.m_CategoryId = ItemCategoryId.Category_003;
        categoryData.CategoryName = "GLASS_003";
        ItemCategoryDatas.Add(categoryData);

        categoryData = new ItemCategoryData();
        categoryData.m_CategoryId = ItemCategoryId.Category_004;
        categoryData.CategoryName = "GLASS_004";
        ItemCategoryDatas.Add(categoryData);
    }

    /// <summary>
    /// Tiers by numeric id: 3 or below gives 1, 4 to 10 gives 5 and anything higher gives 10. An id
    /// of 7 fails the first test and passes the second, so it returns 5.
    /// </summary>
    public int GetUnlockItemLevelCount(ItemId id)
    {
        int itemId = (int)id;
        if (itemId <= 3)
        {
            return 1;
        }
        else if (itemId <= 10)
        {
            return 5;
        }
        else
        {
            return 10;
        }
    }
}

/// <summary>
/// A plain pair of category id and name, filled in by GameItemData.init.
/// </summary>
public class ItemCategoryData
{
    public ItemCategoryId m_CategoryId;
    public string CategoryName;
}
