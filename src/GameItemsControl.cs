/*
 * Builds and scrolls the track of breakable items for a level. Init clears the last run, asks
 * GameLevelData for the level's generation data and creates items until 15 are alive. Update then
 * moves the container along z each frame and creates a new item whenever a destroyed item drops
 * the live count below 15. Each new item is placed further along negative z, and its trigger is
 * routed to GameControl and audio. A single finish item ends the sequence once CompleteRate
 * reaches 1. The item kinds below swap an intact model for a broken one and blast nearby
 * rigidbodies.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 物品生成管控器
/// </summary>
public class GameItemsControl : MonoBehaviour
{
    // 初始预生成的物品个数
    private const int ReservedCount = 15;

    // 物品列表
    private List<GameItemBase> m_Items = new List<GameItemBase>();

    // 当前物品被生产的下标
    private int m_GLDItemIndex = 0;

    // 当前物品的位置
    private float m_CurItemPosZ = 0;

    // 前方物品的位置
    private float m_FrontItemPosZ = 0;

    // 当前物品之间的距离
    [SerializeField]
    private float m_ItemDistance = 0.45f;

    // 当前关卡已有宝物数量
    private int m_CurLevelTreasureCount = 0;

    /// <summary>
    /// Counts every item created since Init and, unlike m_curReservedCount, is not lowered when an
    /// item is destroyed.
    /// </summary>
    public int m_MaxCount = 0;

    // 当前预生产数量
    private int m_curReservedCount = 0;

    // 额外生成的碎块位置
    [SerializeField]
    private Transform m_StartTrans;

    /// <summary>
    /// 物品是否生成完毕
    /// </summary>
    private bool m_FinishCreateItem = false;

    [SerializeField]
    private GameControl m_GameControl;

    /// <summary>
    /// 碎块总数
    /// </summary>
    private int m_BreakCount = 0;

    /// <summary>
    /// 初始化
    /// </summary>
    public void Init()
    {
        //1.把关卡生产的数据清空
        GameLevelData.Instantiate.CleanLevelItemBaseDatas();

        //2.把场景中的东西销毁
        foreach (var item in m_Items)
        {
            // Unsubscribing first means a DestoryedAction raised during deletion cannot reach
            // OnItemDestoryed while m_Items is being enumerated.
            item.DestoryedAction -= OnItemDestoryed;
            item.DeleteObj();
        }
        m_Items.Clear();

        //3.恢复之前的赋值
        m_BreakCount = 0;
        m_MaxCount = 0;
        m_curReservedCount = 0;
        // Reset before generation, because CreateItemWithGLD switches to the finish item as soon
        // as CompleteRate reaches 1.
        GameLevelData.Instantiate.CompleteRate = 0;
        m_FinishCreateItem = false;
        //偏移回来
        this.transform.localPosition = Vector3.zero;

        //4.生产关卡数据
        InitGLD();

        //5.生产
        m_CurItemPosZ = m_StartTrans.position.z;
        // Zero means that no item has been placed yet, so the first item steps back by its own
        // full length instead of an average.
        m_FrontItemPosZ = 0;
        // Each successful CreateItemWithGLD call adds one item and raises m_curReservedCount by
        // one, so this fills the initial run synchronously.
        while (m_curReservedCount < ReservedCount)
        {
            CreateItemWithGLD();
        }
        // Update returns early until this is set, so scrolling and refilling start only after the
        // initial items exist.
        IsPlaying = true;
    }

    /// <summary>
    /// 初始化生成数据
    /// </summary>
    private void InitGLD()
    {
        //存储数据到关卡游戏生成数据中
        GameLevelData.Instantiate.SetCurLevelGameGld();
        //存储当前item数据索引
        m_GLDItemIndex = 0;
        //存储当前关卡已生成宝物的数量
        m_CurLevelTreasureCount = 0;
    }

    /// <summary>
    /// 使用数据生成物品
    /// </summary>
    private void CreateItemWithGLD()
    {
        //单次生成结束之后，再生产就可以不要再走下面的代码了
        if (m_FinishCreateItem)
            return;

        //循环索引器
        if (m_GLDItemIndex == GameLevelData.Instantiate.CurLevelGameGld.items.Count)
        {
            // The generation pattern repeats: after the last entry of items, indexing restarts at
            // the first. Run length is therefore set by CompleteRate, not by the pattern size.
            m_GLDItemIndex = 0;
        }

        // Every branch below overrides this, with 0.45 for fixed prefabs and the data's ItemLength
        // for breakable items.
        float curItemDis = 0.45f; //根据后续处理，进行赋值
        GameItemBase item = null;

        //完成率100%
        if (GameLevelData.Instantiate.CompleteRate >= 1)
        {
            curItemDis = 0.85f;
            // Set first, so every later call (for example from Update's refill) returns at the top
            // and the finish item is the last one placed in a run.
            m_FinishCreateItem = true;
            //生产完成的物品
            item = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Obstacle/finish")).GetComponent<GameItemBase>();
            item.transform.parent = transform;
            // The step is the mean of this item's length and the previous one's, which spaces
            // items centre to centre. Example: a previous length of 0.45 and the finish length of
            // 0.85 move the position back by 0.65.
            float halfDis = m_FrontItemPosZ == 0 ? curItemDis : (curItemDis + m_FrontItemPosZ) / 2;
            m_FrontItemPosZ = curItemDis;
            m_CurItemPosZ -= halfDis;
            item.transform.localPosition = new Vector3(0, 0.05f, m_CurItemPosZ);
        }
        else
        {
            switch (GameLevelData.Instantiate.CurLevelGameGld.items[m_GLDItemIndex])
            {
                case BreakItemType.Type_Item:
                    // A Type_Item entry becomes a reward item in reward levels and when the level
                    // type is the enum's default value; otherwise it becomes a random breakable
                    // from CurLevelItemBaseDatas.
                    if (GameLevelData.Instantiate.CurLevelGameGld.type == LevelType.Type_Reward || GameLevelData.Instantiate.CurLevelGameGld.type == default(LevelType))
                    {
                        item = GameRewardItem.Create(transform);
                        curItemDis = 0.45f;
                    }
                    else
                    {
                        // The integer overload of Random.Range excludes its upper bound, so the
                        // pick spans every index of the list.
                        var itemdata = GameLevelData.Instantiate.CurLevelItemBaseDatas[UnityEngine.Random.Range(0, GameLevelData.Instantiate.CurLevelItemBaseDatas.Count)];
                        item = GameNoramlItem.Create(itemdata, transform);
                        curItemDis = itemdata.ItemLength;
                    }
                    break;
                case BreakItemType.Type_Treasure:
                    if (GameLevelData.Instantiate.CurLevelGameGld.type == LevelType.Type_Reward)
                    {
                        item = GameRewardItem.Create(transform);
                        curItemDis = 0.45f;
                    }
                    else if (UnityEngine.Random.Range(0, 100) < (GameLevelData.Instantiate.CurLevelGameGld.treasureRate * 100) && m_CurLevelTreasureCount < GameLevelData.Instantiate.CurLevelGameGld.treasureCount)
                    {
                        item = GameTreasureItem.Create(transform);
                        m_CurLevelTreasureCount++;
                        curItemDis = 0.45f;
                    }
                    else
                    {
                        var itemdata = GameLevelData.Instantiate.CurLevelItemBaseDatas[UnityEngine.Random.Range(0, GameLevelData.Instantiate.CurLevelItemBaseDatas.Count)];
                        item = GameNoramlItem.Create(itemdata, transform);
                        curItemDis = itemdata.ItemLength;
                    }
                    break;
                case BreakItemType.Type_NormalObstacle:
                    // Obstacles have no Create helper, so the prefab is loaded, instantiated and
                    // parented here by hand.
                    item = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Obstacle/Obstacle_001")).GetComponent<GameItemBase>();
                    item.transform.parent = transform;
                    curItemDis = 0.45f;
                    break;
                case BreakItemType.Type_DeathObstacle:
                    item = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Obstacle/death_baffle")).GetComponent<GameItemBase>();
                    item.transform.parent = transform;
                    curItemDis = 0.45f;
                    break;
                //默认生成碎片
                default:
                    {
                        var itemdata = GameLevelData.Instantiate.CurLevelItemBaseDatas[UnityEngine.Random.Range(0, GameLevelData.Instantiate.CurLevelItemBaseDatas.Count)];
                        item = GameNoramlItem.Create(itemdata, transform);
                        curItemDis = itemdata.ItemLength;
                    }
                    break;
            }

            // Same centre-to-centre step as the finish item. Example: a previous length of 0.45
            // and a new length of 0.6 move the position back by 0.525.
            float halfDis = m_FrontItemPosZ == 0 ? curItemDis : (curItemDis + m_FrontItemPosZ) / 2;
            m_CurItemPosZ -= halfDis;
            m_FrontItemPosZ = curItemDis;
            item.transform.localPosition = new Vector3(0, 0.05f, m_CurItemPosZ);
        }

        // The rotation is reset after parenting so every item lines up with the container.
        item.transform.localEulerAngles = Vector3.zero;

        // These subscriptions tie the item to the live count and to the type-based reactions in
        // OnItemTriggerEnter.
        item.DestoryedAction += OnItemDestoryed;
        item.ItemTriggerEnter += OnItemTriggerEnter;

        item.Init(m_GameControl, m_StartTrans.position.z);

        m_Items.Add(item);

        m_GLDItemIndex++;
        m_MaxCount++;
        // Counts live items: OnItemDestoryed lowers it, and Update refills while it is below 15.
        m_curReservedCount++;
    }

    /// <summary>
    /// 物品触发监听
    /// </summary>
    private void OnItemTriggerEnter(ItemType type)
    {
        // Maps the item's type to a GameControl reaction and a sound. Sturdy and Firm contacts do
        // nothing here unless GameData.CanBreakObstacle is true, and any other type is ignored.
        switch (type)
        {
            case ItemType.Fragile:
                m_GameControl.BreakFragileItem();
                Zalvivia.GameAudioManager.Instantiate.PlaySfx(GameSoundData.Instantiate.MiniGame_Break_01);
                break;
            case ItemType.Treasure:
                m_GameControl.BreakTreasureItem();
                Zalvivia.GameAudioManager.Instantiate.PlaySfx(GameSoundData.Instantiate.MiniGame_Break_01);
                break;
            case ItemType.Sturdy:
                if (GameData.Instantiate.CanBreakObstacle)
                {
                    m_GameControl.BreakSturdyItem();
                    Zalvivia.GameAudioManager.Instantiate.PlaySfx(GameSoundData.Instantiate.MiniGame_BreakObstacle);
                }
                break;
            case ItemType.Firm:
                if (GameData.Instantiate.CanBreakObstacle)
                {
                    m_GameControl.BreakFirmItem();
                    Zalvivia.GameAudioManager.Instantiate.PlaySfx(GameSoundData.Instantiate.MiniGame_Failue);
                }
                break;
            case ItemType.Finished:
                m_GameControl.BreakFinishItem();
                Zalvivia.GameAudioManager.Instantiate.PlaySfx(GameSoundData.Instantiate.MiniGame_Success);
                break;
            case ItemType.Reward:
                m_GameControl.BreakRewardItem();
                Zalvivia.GameAudioManager.Instantiate.PlaySfx(GameSoundData.Instantiate.MiniGame_Break_01);
                break;
            default:
                break;
        }
    }

    private void OnItemDestoryed(GameItemBase item)
    {
        if (m_Items.Contains(item))
        {
            m_Items.Remove(item);
        }

        // The decrement happens whether or not the item was still listed, so the count follows
        // destroy events and not list membership.
        m_curReservedCount--;
    }

    private bool m_IsPlaying = false;
    public bool IsPlaying
    {
        get
        {
            return m_IsPlaying;
        }

        set
        {
            m_IsPlaying = value;
        }
    }

    private void Update()
    {
        if (!IsPlaying)
            return;

        //获取物品当前速度
        float itemSpeed;
        //默认速度是配置中的速度
        float gearSpeed = GameConfigData.ItemGlobalGearsSpeed[GameData.Instantiate.Speed - 1];

        itemSpeed = gearSpeed;
        //判断速度是否最大了
        if (GameData.Instantiate.Speed < GameConfigData.ItemGlobalGearsSpeed.Length)
        {
            //下一个等级速度
            float gearSpeedNext = GameConfigData.ItemGlobalGearsSpeed[GameData.Instantiate.Speed];
            //根据下一等级和当前等级的差值去渐变
            itemSpeed = itemSpeed + (gearSpeedNext - gearSpeed) * GameData.Instantiate.IntervalSpeed;
        }

        // The container moves, not the single items, and it moves along +z scaled by deltaTime so
        // the speed does not depend on frame rate. This brings the items laid out at decreasing z
        // forward one after another.
        transform.localPosition += new Vector3(0,0, itemSpeed * Time.deltaTime);

        //如果预生产数量不正确了，那么该重新生成
        if (m_curReservedCount < ReservedCount)
        {
            // At most one item is created per frame, so a shortfall of several items is made up
            // over several frames.
            CreateItemWithGLD();
        }
    }
}
/// <summary>
/// 游戏的碎片层，用于生成碎片
/// </summary>
public class GameNoramlItem : GameItemBase
{
    private BreakItemBaseData m_ItemData;

    //打碎前的物体
    private GameObject m_NormalItemObj;
    //打碎后的结果
    private GameObject m_BrokenItemObj;

    private bool m_IsBreak = false;

    public static GameNoramlItem Create(BreakItemBaseData itemData, Transform transform)
    {
        // Loads the shell prefab under the given parent, and Init then adds the model named by the
        // item data.
        GameNoramlItem Item = GameLoadTool.Instantiate<GameNoramlItem>("item/GameNormaItem", transform);
        Item.Init(itemData);
        return Item;
    }

    private void Init(BreakItemBaseData itemData)
    {
        m_ItemData = itemData;
        m_NormalItemObj = GameLoadTool.Instantiate(m_ItemData.ItemPath, transform);
        var boxCol = GetComponent<BoxCollider>();
        var itemBoxCol = m_NormalItemObj.GetComponent<BoxCollider>();
        // The shell's BoxCollider copies the model's centre and size so the trigger fits the
        // loaded model. If either collider is missing, the shell keeps its own.
        if (boxCol != null && itemBoxCol != null)
        {
            boxCol.center = itemBoxCol.center;
            boxCol.size = itemBoxCol.size;
        }
    }

    protected override void TriggerEnter(Collider collider)
    {
        base.TriggerEnter(collider);
        ProcessHaptic();
        var point = m_GameControl.ExplosionPoint.position;

        //创建一个运行时的GO，用于承载爆炸点的移动
        var runpoint = new GameObject();
        runpoint.transform.SetParent(transform);
        // The blast origin takes the explosion point's x and z at a fixed world height of -2.4.
        // Parenting it to this item keeps it moving with the track during the delay.
        runpoint.transform.position = new Vector3(point.x, -2.4f, point.z);

        // Completion is advanced once per item, even if the trigger fires again.
        if (!m_IsBreak)
        {
            GameLevelData.Instantiate.BreakForCompleteRate();
            m_IsBreak = true;
        }

        // The first contact swaps the intact model for the broken one and delays the blast. Later
        // contacts blast again at once, using the broken model that already exists.
        if (m_NormalItemObj != null)
        {
            GameObject.Destroy(m_NormalItemObj);
            m_NormalItemObj = null;

            m_BrokenItemObj = GameLoadTool.Instantiate(m_ItemData.ItemPath + "_broken", transform);

            StartCoroutine(WaitForShowEffect(runpoint)); 
        }
        else
        {
            ShowEffect(runpoint);
        }
    }

    IEnumerator WaitForShowEffect(GameObject obj)
    {
        // The blast waits three end-of-frame points after the broken model is created.
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        ShowEffect(obj);
    }

    /// <summary>
    /// 显示爆炸效果
    /// </summary>
    private void ShowEffect(GameObject obj)
	{
        //添加爆炸效果
        var brokenPoint = obj.transform.position;
        // Only colliders on the layer named item within ItemBlastRadius are hit. Kinematic bodies
        // among them are made dynamic and pushed with an upward modifier of 0.6, while bodies that
        // are already dynamic get no extra force.
        var cols = Physics.OverlapSphere(brokenPoint, GameConfigData.ItemBlastRadius, 1 << LayerMask.NameToLayer("item"));
        foreach (var item in cols)
        {
            var itemBody = item.GetComponent<Rigidbody>();
            if (itemBody && itemBody.isKinematic)
            {
                itemBody.isKinematic = false;
                itemBody.AddExplosionForce(GameConfigData.ItemBlastPower, brokenPoint, GameConfigData.ItemBlastRadius, 0.6f);
            }
        }

        // Broken pieces above the blast height are released even if the sphere missed them, and
        // pieces at or below that height stay kinematic.
        var childBodys = m_BrokenItemObj.GetComponentsInChildren<Collider>();
        foreach (var item in childBodys)
        {
            var itemBody = item.GetComponent<Rigidbody>();
            if (itemBody.isKinematic && item.transform.position.y > brokenPoint.y)
            {
                itemBody.isKinematic = false;
            }
        }

        // The effect prefab path is the model path with _effect appended.
        var fxObj = GameLoadTool.Instantiate<ParticleSystem>(m_ItemData.ItemPath + "_effect", transform);
        fxObj.Play();
    }
}
/// <summary>
/// 游戏的奖励物品
/// </summary>
public class GameRewardItem : GameItemBase
{
    //打碎前的物体
    private GameObject m_NormalItemObj;
    //打碎后的结果
    private GameObject m_BrokenItemObj;

    private bool m_IsBreak = false;

    /// <summary>
    /// Lets base.TriggerEnter run only on the first contact; unlike GameNoramlItem, later contacts
    /// still give haptics and a blast but skip the base handling.
    /// </summary>
    private bool m_CanTrigger = true;

    public static GameRewardItem Create(Transform transform)
    {
        GameRewardItem Item = GameLoadTool.Instantiate<GameRewardItem>("Obstacle/GameRewardItem", transform);
        Item.Init();
        return Item;
    }

    private void Init()
    {
        // The intact, broken and effect prefabs for this item are fixed paths instead of coming
        // from item data.
        m_NormalItemObj = GameLoadTool.Instantiate("Obstacle/treasure_02", transform);
        var boxCol = GetComponent<BoxCollider>();
        var itemBoxCol = m_NormalItemObj.GetComponent<BoxCollider>();
        if (boxCol != null && itemBoxCol != null)
        {
            boxCol.center = itemBoxCol.center;
            boxCol.size = itemBoxCol.size;
        }
    }

    protected override void TriggerEnter(Collider collider)
    {
        if (m_CanTrigger)
        {
            base.TriggerEnter(collider);
            m_CanTrigger = false;
        }

        ProcessHaptic();
        var point = m_GameControl.ExplosionPoint.position;

        //创建一个运行时的GO，用于承载爆炸点的移动
        var runpoint = new GameObject();
        runpoint.transform.SetParent(transform);
        runpoint.transform.position = new Vector3(point.x, -2.4f, point.z);

        if (!m_IsBreak)
        {
            GameLevelData.Instantiate.BreakForCompleteRate();
            m_IsBreak = true;
        }

        if (m_NormalItemObj != null)
        {
            GameObject.Destroy(m_NormalItemObj);
            m_NormalItemObj = null;

            m_BrokenItemObj = GameLoadTool.Instantiate("Obstacle/treasure_02_broken", transform);

            StartCoroutine(WaitForShowEffect(runpoint));
        }
        else
        {
            ShowEffect(runpoint);
        }
    }

    IEnumerator WaitForShowEffect(GameObject obj)
    {
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        ShowEffect(obj);
    }

    /// <summary>
    /// 显示爆炸效果
    /// </summary>
    private void ShowEffect(GameObject obj)
    {
        //添加爆炸效果
        var brokenPoint = obj.transform.position;
        var cols = Physics.OverlapSphere(brokenPoint, GameConfigData.ItemBlastRadius, 1 << LayerMask.NameToLayer("item"));
        foreach (var item in cols)
        {
            var itemBody = item.GetComponent<Rigidbody>();
            if (itemBody && itemBody.isKinematic)
            {
                itemBody.isKinematic = false;
                itemBody.AddExplosionForce(GameConfigData.ItemBlastPower, brokenPoint, GameConfigData.ItemBlastRadius, 0.6f);
            }
        }

        var childBodys = m_BrokenItemObj.GetComponentsInChildren<Collider>();
        foreach (var item in childBodys)
        {
            var itemBody = item.GetComponent<Rigidbody>();
            if (itemBody.isKinematic && item.transform.position.y > brokenPoint.y)
            {
                itemBody.isKinematic = false;
            }
        }

        var fxObj = GameLoadTool.Instantiate<ParticleSystem>("Obstacle/treasure_02_effect", transform);
        fxObj.Play();
    }
}

/// <summary>
/// 游戏的宝物物品
/// </summary>
public class GameTreasureItem : GameItemBase
{
    //打碎前的物体
    private GameObject m_NormalItemObj;
    //打碎后的结果
    private GameObject m_BrokenItemObj;

    private bool m_IsBreak = false;

    private bool m_CanTrigger = true;

    /// <summary>
    /// Follows the same flow as GameRewardItem, including the one-time base trigger, and differs
    /// only in the prefabs it loads.
    /// </summary>
    public static GameTreasureItem Create(Transform transform)
    {
        GameTreasureItem Item = GameLoadTool.Instantiate<GameTreasureItem>("Obstacle/GametreasureItem", transform);
        Item.Init();
        return Item;
    }

    private void Init()
    {
        m_NormalItemObj = GameLoadTool.Instantiate("Obstacle/treasure_01", transform);
        var boxCol = GetComponent<BoxCollider>();
        var itemBoxCol = m_NormalItemObj.GetComponent<BoxCollider>();
        if (boxCol != null && itemBoxCol != null)
        {
            boxCol.center = itemBoxCol.center;
            boxCol.size = itemBoxCol.size;
        }
    }

    protected override void TriggerEnter(Collider collider)
    {
        if (m_CanTrigger)
        {
            base.TriggerEnter(collider);
            m_CanTrigger = false;
        }

        ProcessHaptic();
        var point = m_GameControl.ExplosionPoint.position;

        //创建一个运行时的GO，用于承载爆炸点的移动
        var runpoint = new GameObject();
        runpoint.transform.SetParent(transform);
        runpoint.transform.position = new Vector3(point.x, -2.4f, point.z);

        if (!m_IsBreak)
        {
            GameLevelData.Instantiate.BreakForCompleteRate();
            m_IsBreak = true;
        }

        if (m_NormalItemObj != null)
        {
            GameObject.Destroy(m_NormalItemObj);
            m_NormalItemObj = null;

            m_BrokenItemObj = GameLoadTool.Instantiate("Obstacle/treasure_01_broken", transform);

            StartCoroutine(WaitForShowEffect(runpoint));
        }
        else
        {
            ShowEffect(runpoint);
        }
    }

    IEnumerator WaitForShowEffect(GameObject obj)
    {
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        ShowEffect(obj);
    }

    /// <summary>
    /// 显示爆炸效果
    /// </summary>
    private void ShowEffect(GameObject obj)
    {
        //添加爆炸效果
        var brokenPoint = obj.transform.position;
        var cols = Physics.OverlapSphere(brokenPoint, GameConfigData.ItemBlastRadius, 1 << LayerMask.NameToLayer("item"));
        foreach (var item in cols)
        {
            var itemBody = item.GetComponent<Rigidbody>();
            if (itemBody && itemBody.isKinematic)
            {
                itemBody.isKinematic = false;
                itemBody.AddExplosionForce(GameConfigData.ItemBlastPower, brokenPoint, GameConfigData.ItemBlastRadius, 0.6f);
            }
        }

        var childBodys = m_BrokenItemObj.GetComponentsInChildren<Collider>();
        foreach (var item in childBodys)
        {
            var itemBody = item.GetComponent<Rigidbody>();
            if (itemBody.isKinematic && item.transform.position.y > brokenPoint.y)
            {
                itemBody.isKinematic = false;
            }
        }

        var fxObj = GameLoadTool.Instantiate<ParticleSystem>("Obstacle/treasure_01_effect", transform);
        fxObj.Play();
    }
}

/// <summary>
/// 游戏的黄色层
/// </summary>
public class GameYellowItem : GameItemBase
{
}
