using UnityEngine;
using System.Collections;

public class DemoSceneTarget : MonoBehaviour {

	public  float minX = -5.0f;
	public  float maxX = 8;
	public  float minY = -4.0f;
	public  float maxY = 4;
	public ParticleSystem hitEffect;
	
	IEnumerator OnTriggerEnter()
	{
		//play effect and change color of particles to random color
		hitEffect.transform.position = transform.position;
		// Each hit gets a new random colour. Alpha is left at 1.
		hitEffect.startColor = new Color(Random.Range(0f,1f),Random.Range(0f,1f),Random.Range(0f,1f));
		hitEffect.Emit(30);
		// The move waits one frame after the burst.
		yield return null;
		//end of effect
		
		//move to new location
		
		
		Vector3 pos = new Vector3(Random.Range(minX,maxX),Random.Range(minY,maxY),0);
		transform.position = pos;
		
	}
	
}
