/*
 * Holds the inspector references for one item category: its id, the slot transforms, a name label
 * and a list for item views.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameItemCategoryView : MonoBehaviour
{
    [SerializeField]
    private ItemCategoryId m_CategoryId;

    [SerializeField]
    private Transform[] m_ItemTrans;

    [SerializeField]
    private Text m_CategoryName;


    private List<GameItemView> m_ItemViews = new List<GameItemView>();


    public void Init()
    {

    }
}
