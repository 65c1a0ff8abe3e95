/*
 * Shows the current token count in this text mesh on each UPDATE_TOKENS, or whenever doUpdateScore
 * is called directly.
 */
using UnityEngine;

public class TokensLabelBehaviour : MonoBehaviour
{
	
	const string SCORE_PREFIX = "Score: ";
	
	void Awake()
	{
		// Subscribed once in Awake but removed in OnDisable.
		Messenger.AddListener("UPDATE_TOKENS", OnUpdateScore);
	}
	
	void OnDisable()
	{
		Messenger.RemoveListener("UPDATE_TOKENS", OnUpdateScore);
	}
	
	void OnUpdateScore()
	{
		GetComponent<tk2dTextMesh>().text = GameModel.Instance.tokens.ToString();
		
		GetComponent<tk2dTextMesh>().Commit();
	}
	
	public void doUpdateScore() 
	{
		OnUpdateScore();
	}
}
