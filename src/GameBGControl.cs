/*
 * Picks a random background from the serialized list, avoiding an immediate repeat when more than
 * one exists, then applies its material to the underside renderer and its color to the scene fog.
 */
using UnityEngine;
using System.Collections.Generic;
using Zalvivia;

public class GameBGControl : MonoBehaviour
{


	[SerializeField]
	MeshRenderer m_UnderSideRender;

	[SerializeField]
	List<BGData> m_BGDatas;

	int m_LastBGIndex = -1;

	public void ChangeGameBG ()
	{
		 int index = Random.Range (0, m_BGDatas.Count);
        if (index == m_LastBGIndex)
        {
            // With a single entry the loop condition is false, so that entry is simply applied
            // again.
            while (index == m_LastBGIndex && m_BGDatas.Count > 1)
            {
                index = Random.Range(0, m_BGDatas.Count);
            }
        }
		 m_UnderSideRender.material = m_BGDatas [index].mat;
		 RenderSettings.fogColor = m_BGDatas [index].color;
        m_LastBGIndex = index;
    }




}

[System.Serializable]
public class BGData
{
	public Material mat;
	public Color color;
}
