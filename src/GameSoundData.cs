/*
 * Gathers the asset path strings for background tracks and sound effects in one lazily created
 * shared instance. The fields are public and writable, so changing one affects every later reader
 * of the instance.
 */
using BigInteger = System.Numerics.BigInteger;

public class GameSoundData
{
    private static GameSoundData _GameSoundData;

    public static GameSoundData Instantiate
    {
        get
        {
            if(_GameSoundData == null)
            {
                _GameSoundData = new GameSoundData();
            }
            return _GameSoundData;
        }
    }

    //游戏背景
    public string MixtureGame_BG = "bg/mixturegame_bg";
    //点击
    public string Button_Click = "sfx/tap";
    //小游戏背景
    public string MiniGame_NormalBG = "bg/minigame_bg";
    /// <summary>
    /// Each path keeps a bg/ or sfx/ prefix, like the entries above.
    /// </summary>
    public string MiniGame_RewardBG = "bg/Fun_In_The_Sun";
    public string MiniGame_Break_01 = "sfx/knock";
    public string MiniGame_BreakObstacle = "sfx/obstacle";
    public string MiniGame_Failue = "sfx/game_over";
    public string MiniGame_Success = "sfx/success";

    public string Common_Unlock = "sfx/unlock";
    public string Common_Reward = "sfx/reward";
}
