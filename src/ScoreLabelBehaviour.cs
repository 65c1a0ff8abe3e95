/*
 * Mirrors the level score into this text mesh, refreshing it on each UPDATE_SCORE while enabled.
 */
using UnityEngine;

public class ScoreLabelBehaviour : MonoBehaviour
{
	
	const string SCORE_PREFIX = "Scare: ";
	
	void OnEnable()
	{
		Messenger.AddListener("UPDATE_SCORE", OnUpdateScore);
	}
	
	void OnDisable()
	{
		Messenger.RemoveListener("UPDATE_SCORE", OnUpdateScore);
	}
	
	void OnUpdateScore()
	{
		// Groups thousands and always shows at least one digit: 0 shows "0", 1234567 shows
		// "1,234,567".
		GetComponent<tk2dTextMesh>().text = GameModel.Instance.levelScore.ToString("###,###,##0");
		
		GetComponent<tk2dTextMesh>().Commit();
	}
}
