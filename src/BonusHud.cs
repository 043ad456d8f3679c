/*
 * Keeps the first instance as a global singleton and runs a bonus sequence. ShowBonus stores the
 * text and starts a coroutine that begins the scale-up phase, waits two seconds, then runs the
 * scale-down phase.
 */
using UnityEngine;
using System.Collections;

public class BonusHud : MonoBehaviour {
	
	public static BonusHud instance;
	
	Vector3 startScale;
	Vector3 endScale;
	string bonusString;
		
	void Awake()
		{
			if (!instance) {
					instance = this;
				}
			
			
			startScale = new Vector3(0.1f,0.1f,0.1f);
			endScale = new Vector3(1,1,1);
		}	

	// Use this for initialization
	void Start () {
	
		}
	
	public void ShowBonus(string str)
		{
			bonusString = str;
			StartCoroutine("DoStartBonus");
		}
	
	
	IEnumerator DoStartBonus()
		{
			StartCoroutine("ScaleUpAnim");
			yield return new WaitForSeconds(2);
			yield return StartCoroutine("ScaleDownAnim");
		}
	
	IEnumerator ScaleUpAnim()
		{
			float mySpeed = 3.0f;
						
			float t = 0;
			// Each phase lasts about a third of a second, as t grows by 3 per second until it
			// passes 1.
			while (t <= 1.0f) {
				yield return 0;
				t += (Time.deltaTime * mySpeed);
			}			
		}
	
	
	
	IEnumerator ScaleDownAnim()
		{
			float mySpeed = 3.0f;
						
			float t = 0;
			while (t <= 1.0f) {
				yield return 0;
				t += (Time.deltaTime * mySpeed);
			}			
		}
}
