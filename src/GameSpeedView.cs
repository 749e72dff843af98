/*
 * Each frame, while SpeedUp is held, IntervalSpeed grows by half of deltaTime. When it reaches 1,
 * Speed rises one gear and IntervalSpeed restarts at 0. At the top gear (the length of
 * ItemGlobalGearsSpeed), IntervalSpeed stays full at 1 instead. Once released, it drains at the
 * same rate: below 0 it drops a gear and refills to 1, and at gear 1 it stops at 0. The text and
 * the fill then mirror the shared GameData.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Speed gears of the round: while SpeedUp the interval fills and carries into the next gear (1 to
/// 5); released, it drains and falls back a gear.
/// </summary>
public class GameSpeedView : MonoBehaviour
{
    /// <summary>
    /// At 0.5 per second a gear takes 2 seconds to fill or drain; 60 frames of 1/60 s add 0.5.
    /// </summary>
    private const float IntervalPerSecond = 0.5f;

    [SerializeField] private Text m_SpeedTxt;
    [SerializeField] private Image m_FillImg;

    public bool SpeedUp { get; set; }

    private void Update()
    {
        var data = GameData.Instantiate;
        int maxSpeed = GameConfigData.ItemGlobalGearsSpeed.Length;
        if (SpeedUp)
        {
            data.IntervalSpeed += Time.deltaTime * IntervalPerSecond;
            if (data.IntervalSpeed >= 1)
            {
                if (data.Speed < maxSpeed)
                {
                    data.Speed++;
                    data.IntervalSpeed = 0;
                }
                else
                {
                    data.IntervalSpeed = 1;
                }
            }
        }
        else
        {
            data.IntervalSpeed -= Time.deltaTime * IntervalPerSecond;
            if (data.IntervalSpeed < 0)
            {
                if (data.Speed > 1)
                {
                    data.Speed--;
                    data.IntervalSpeed = 1;
                }
                else
                {
                    data.IntervalSpeed = 0;
                }
            }
        }
        m_SpeedTxt.text = string.Format("速度{0}档", data.Speed);
        m_FillImg.fillAmount = data.IntervalSpeed;
    }
}
