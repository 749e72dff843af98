/*
 * Shared base for the store buy buttons. Init finds the scene's MixtureGameControl. Subclasses
 * call CheckHaveToolView before buying, so a full board shows a tip and the purchase is cancelled.
 */
using UnityEngine;

public class GameStoreButtonBase : GameUINormalButton
{
    protected MixtureGameControl m_MixtureGameControl;
    // Use this for initialization
    protected override void Init ()
	{
		base.Init();
	    // Looked up once at Init. Every later click in the subclasses uses this reference to check
	    // slots and spawn tools.
	    m_MixtureGameControl = FindObjectOfType<MixtureGameControl>();
	}

    protected virtual bool CheckHaveToolView()
    {
        if (!m_MixtureGameControl.IsToolViewFree())
        {
            GameTipManage.Instantiate.CreateTipPopup("没有空余格子！");
            return false; 
        }
        return true;
    }

    protected virtual void BuyFailure()
    {
        GameTipManage.Instantiate.CreateTipPopup("购买失败！");
    }

    protected virtual void BuySuccess()
    {
        GameTipManage.Instantiate.CreateTipPopup("购买成功！");
    }
}
