/*
 * Shows a slide-in message with immediate-mode GUI. The label starts just off the left edge, moves
 * right at 335 pixels per second and rests at x = 4. About four seconds after it appears, it
 * slides back left and destroys its object once past x = -400. notType picks the skin style and
 * notName the text; the creator sets both before Start runs.
 */
using UnityEngine;
using System.Collections;

public class Notification : MonoBehaviour {
	
	public int notType;
	public string notName;
	public string notStyle;
	
	private bool notDecay;
	
	/// <summary>
	/// The width equals the slide speed, so sliding in takes about one second. The vertical
	/// position is fixed from the screen height when the object is created.
	/// </summary>
	Rect notificationRect = new Rect(-335,(Screen.height/2)-78,335,72);
	
	private GeneralUI classGeneralUI;
	
	void Start () {
		
		GameObject objMainCamera = GameObject.Find("Main Camera");
		classGeneralUI = objMainCamera.GetComponent<GeneralUI>();	
		
		// A notType other than 0 or 1 leaves notStyle unchanged.
		switch(notType){
			case 0:
				notStyle = "notification_Material";
				break;
			case 1:
				notStyle = "notification_Achievement";
				break;
		}
	}
	
	void Update () {
		if(notificationRect.xMin < 0 && !notDecay){
			notificationRect.x += Time.deltaTime*335;
			StartCoroutine("NotifcationDecay");
		} else if(!notDecay){
			notificationRect.x = 4;
		}
		if(notDecay){
			notificationRect.x -= Time.deltaTime*335;
		}
		
		if(notificationRect.xMin < -400){
			Destroy(this.gameObject);
		}
	}
	
	void OnGUI () {
		GUI.skin = classGeneralUI.skinMain;
		GUI.Label(notificationRect, notName, notStyle);
	}
	
	IEnumerator NotifcationDecay() {
		yield return new WaitForSeconds(4);
		notDecay = true;
	}
	
}
