/*
 * Spawns a temporary icon from the MoveIcon prefab at a local position under the parent and shows
 * the sprite loaded from the given Resources path. The caller destroys it, as MixtureToolView does
 * after its merge animation.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameMoveToolIcon : MonoBehaviour
{
    [SerializeField] private Image m_Icon;

    public static GameMoveToolIcon Create(Transform parent,Vector3 pos,string path)
    {
        var pop = GameLoadTool.Instantiate<GameMoveToolIcon>("MoveIcon", parent, GameLoadTool.TransStayOption.Non);
        pop.transform.localPosition = pos;
        pop.Init(path);
        return pop;
    }

    private void Init(string path)
    {
        m_Icon.sprite = Resources.Load<Sprite>(path);
    }
}
