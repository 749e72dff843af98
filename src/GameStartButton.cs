/*
 * Start button that shows the current level from GameRecordData. It refreshes on start, on every
 * enable, and whenever UpdateUI is called from outside, for example after the debug popup changes
 * the level.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameStartButton : GameUINormalButton {

    [SerializeField]private Text m_LevelTxt;

    protected override void Start()
    {
        base.Start();
        UpdateUI();
    }

    private void OnEnable()
    {
        UpdateUI();
    }

    public void UpdateUI()
    {
        m_LevelTxt.text = string.Format("第{0}关", GameRecordData.Instantiate.CurLevel);
    }
}
