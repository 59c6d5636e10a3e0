/*
 * Pauses play by setting the time scale to 0 and raising a static flag; resuming waits briefly,
 * then resets the player.
 */
using UnityEngine;
using System.Collections;

public class UIPause : MonoBehaviour 
{
	public static bool IS_PAUSE = false;
	
	Player 		player;

	// Use this for initialization
	void Start () 
	{
		player = GameObject.Find("Player").GetComponent<Player>();
		
		this.gameObject.SetActive(false);
	}

	public void Show()
	{	
		IS_PAUSE = true;
		Time.timeScale = 0;
		this.gameObject.SetActive(true);		
	}

	public void Hide()
	{	
		// WaitForSeconds uses scaled time, so the scale must be 1 first.
		Time.timeScale = 1;
		StartCoroutine(HideAfterDelay(0.05f));
	}

	IEnumerator HideAfterDelay(float delay)
	{	
		yield return new WaitForSeconds(delay);
		player.ResetCharacterAfterPause();
		IS_PAUSE = false;
		this.gameObject.SetActive(false);
	}
}
