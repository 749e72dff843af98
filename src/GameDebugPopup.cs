/*
 * Debug popup that lets a tester edit game values at runtime. Create loads the prefab, and Init
 * fills the input fields from current data and wires the fixed gold and gem buttons. The public
 * Set methods take raw field text, parse it as an int, and write it to GameRecordData or GameData;
 * when parsing fails they show a tip and leave the value unchanged. OnTestLevel flags test mode,
 * hides the mixture game and closes the popup.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameDebugPopup :GamePopupBase
{
    [SerializeField] InputField m_LevelInput;
    [SerializeField] GameUINormalButton m_1KBtn;
    [SerializeField] GameUINormalButton m_1MBtn;
    [SerializeField] GameUINormalButton m_1BBtn;

    [SerializeField] GameUINormalButton m_100Btn;
    [SerializeField] GameUINormalButton m_1000Btn;
    [SerializeField] GameUINormalButton m_10000Btn;

    [SerializeField] InputField m_Item01;
    [SerializeField] InputField m_Item02;
    [SerializeField] InputField m_Item03;
    [SerializeField] InputField m_Item04;

    [SerializeField] InputField m_Tool;
    [SerializeField] GameUINormalButton m_TestLevelBtn;

    [SerializeField] InputField m_GlodSpeed;

    public static GameDebugPopup Create(Transform parent)
    {
        var pop= GameLoadTool.Instantiate<GameDebugPopup>("Debug/GameDebugPopup", parent, GameLoadTool.TransStayOption.Non);
        pop.Init();
        return pop;
    }

    protected override void Init()
    {
        base.Init();
        // Fields start with the live values, so editing begins from the current state rather than
        // from blank text.
        m_LevelInput.text=GameRecordData.Instantiate.CurLevel.ToString();
        m_1KBtn.OnUINormalBtnClick = On1KBtnClick;
        m_1MBtn.OnUINormalBtnClick = On1MBtnClick;
        m_1BBtn.OnUINormalBtnClick = On1BBtnClick;
        m_100Btn.OnUINormalBtnClick = On100BtnClick;
        m_1000Btn.OnUINormalBtnClick = On1000BtnClick;
        m_10000Btn.OnUINormalBtnClick = On10000BtnClick;

        InitTestLevel();
        InitGlodSpeed();
    }

    /// <summary>
    /// Besides storing the level, this refreshes the start button's label. FindObjectOfType needs
    /// an active GameStartButton in the scene; otherwise UpdateUI is called on null.
    /// </summary>
    public void SetInputLevel(string level)
    {
        Debug.LogError(level);
        int n;
        // TryParse rejects empty text, non-digits and values outside int range, such as "12a" or
        // "3000000000". Those inputs go to the tip branch, and CurLevel keeps its old value.
        if (int.TryParse(level,out n))
        {
            GameRecordData.Instantiate.CurLevel = n;
            FindObjectOfType<GameStartButton>().UpdateUI();
        }
        else
        {
            GameTipManage.Instantiate.CreateTipPopup("请检查输入的值！");
        }
    }



    /// <summary>
    /// Each button adds a fixed amount on every click, so repeated clicks stack. For example, three
    /// presses of the 1K button add 3000 gold.
    /// </summary>
    private void On1KBtnClick()
    {
        GameGlodRecordData.Instantiate.AddGlod(1000);
    }

    private void On1MBtnClick()
    {
        GameGlodRecordData.Instantiate.AddGlod(1000000);
    }

    private void On1BBtnClick()
    {
        GameGlodRecordData.Instantiate.AddGlod(1000000000);
    }

    private void On100BtnClick()
    {
        GameGemRecordData.Instantiate.AddGem(100);
    }

    private void On1000BtnClick()
    {
        GameGemRecordData.Instantiate.AddGem(1000);
    }

    private void On10000BtnClick()
    {
        GameGemRecordData.Instantiate.AddGem(10000);
    }

    private void InitTestLevel()
    {
        // DebugItemIds must hold at least four entries, because indices 0 to 3 are read here and
        // written by SetInputItem01 to SetInputItem04.
        m_Item01.text = GameData.Instantiate.DebugItemIds[0].ToString();
        m_Item02.text = GameData.Instantiate.DebugItemIds[1].ToString();
        m_Item03.text = GameData.Instantiate.DebugItemIds[2].ToString();
        m_Item04.text = GameData.Instantiate.DebugItemIds[3].ToString();

        // DebugToolLevel is shown as-is. It only changes when SetInputTool receives text that
        // parses as an int.
        m_Tool.text = GameData.Instantiate.DebugToolLevel.ToString();

        m_TestLevelBtn.OnUINormalBtnClick = OnTestLevel;
    }

    public void SetInputItem01(string id)
    {
        Debug.LogError(id);
        int n;
        if (int.TryParse(id, out n))
        {
           GameData.Instantiate.DebugItemIds[0]=n;
        }
        else
        {
            GameTipManage.Instantiate.CreateTipPopup("请检查输入的值！");
        }
    }

    public void SetInputItem02(string id)
    {
        Debug.LogError(id);
        int n;
        if (int.TryParse(id, out n))
        {
            GameData.Instantiate.DebugItemIds[1] = n;
        }
        else
        {
            GameTipManage.Instantiate.CreateTipPopup("请检查输入的值！");
        }
    }

    public void SetInputItem03(string id)
    {
        Debug.LogError(id);
        int n;
        if (int.TryParse(id, out n))
        {
            GameData.Instantiate.DebugItemIds[2] = n;
        }
        else
        {
            GameTipManage.Instantiate.CreateTipPopup("请检查输入的值！");
        }
    }

    public void SetInputItem04(string id)
    {
        Debug.LogError(id);
        int n;
        if (int.TryParse(id, out n))
        {
            GameData.Instantiate.DebugItemIds[3] = n;
        }
        else
        {
            GameTipManage.Instantiate.CreateTipPopup("请检查输入的值！");
        }
    }

    public void SetInputTool(string level)
    {
        Debug.LogError(level);
        int n;
        if (int.TryParse(level, out n))
        {
            GameData.Instantiate.DebugToolLevel = n;
        }
        else
        {
            GameTipManage.Instantiate.CreateTipPopup("请检查输入的值！");
        }
    }

    /// <summary>
    /// TestDebug is already true when HideMixtureGame runs. The call needs an active
    /// MixtureGameControl in the scene.
    /// </summary>
    private void OnTestLevel()
    {
        GameData.Instantiate.TestDebug = true;
        FindObjectOfType<MixtureGameControl>().HideMixtureGame();
        OnCloseButtonClick();
    }

    private void InitGlodSpeed()
    {
        m_GlodSpeed.text = GameData.Instantiate.GlodSpeed.ToString();
    }

    /// <summary>
    /// This writes GameData.GlodSpeed, which is a separate value from GameRecordData.GlodSpeed, the
    /// one the speed button resets and the tool views divide by.
    /// </summary>
    public void SetGlodSpeed(string speed)
    {
        Debug.LogError(speed);
        int n;
        if (int.TryParse(speed, out n))
        {
            GameData.Instantiate.GlodSpeed = n;
        }
        else
        {
            GameTipManage.Instantiate.CreateTipPopup("请检查输入的值！");
        }
    }
}
