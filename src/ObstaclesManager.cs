using UnityEngine;
using UnityEngine.UI;

public class ObstaclesManager : MonoBehaviour {

	RectTransform thisR;
	public ObstacleScript[] obstacles;
	bool inited;
	public void Init()
	{
		gameObject.SetActive(true);
        if (!inited)
        {

            thisR = GetComponent<RectTransform>();
            // The layout group is on only long enough to arrange the blocks, which the rebuild does
            // at once. It is switched off so cleared blocks keep their places.
            thisR.GetComponent<HorizontalLayoutGroup>().enabled = true;
            for (int i = 0; i < obstacles.Length; i++)
            {
                obstacles[i].gameObject.SetActive(true);
                obstacles[i].GetDisplay();
            }
            LayoutRebuilder.ForceRebuildLayoutImmediate(thisR);
            // Row height is set to the first block's width, which matches the square blocks.
            thisR.sizeDelta = new Vector2(thisR.sizeDelta.x, thisR.GetChild(0).GetComponent<RectTransform>().sizeDelta.x);
            inited = true;
        }
        thisR.anchoredPosition = new Vector2(0, NumberShooterMain.s_player.anchoredPosition.y + 1500f);
        for (int i = 0; i < obstacles.Length; i++)
        {
            obstacles[i].gameObject.SetActive(true);
            obstacles[i].Init();
        }
		thisR.GetComponent<HorizontalLayoutGroup>().enabled = false;

    }
}
