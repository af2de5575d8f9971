/*
 * Draws the options panel whenever GeneralUI.toggleOptions is set. Each checkbox is stored in a
 * public bool that other components read, such as the pickaxe mute and the material-notification
 * switch that Mineral checks. The close button clears toggleOptions, and the mute-all box switches
 * the AudioListener on this object.
 */
using UnityEngine;

public class OptionsUI : MonoBehaviour {
	
	public bool sndMuteMiners;
	public bool sndMutePickaxe;
	
	public bool sndMuteRandomEvents;
	public bool sndMuteAllSounds;
	
	public bool notTurnOffMaterials;
	public bool notTurnOffAchievements;
	
	private GeneralUI classGeneralUI;
	
	private AudioListener gameAudio;
	
	/// <summary>
	/// Both components come from this same object, so OptionsUI must share its GameObject with
	/// GeneralUI and an AudioListener.
	/// </summary>
	void Start () {
		classGeneralUI = this.gameObject.GetComponent<GeneralUI>();
		gameAudio = this.gameObject.GetComponent<AudioListener>();
	}
	
	void OnGUI () {
		
		if(classGeneralUI.toggleOptions){
			
			GUI.skin = classGeneralUI.skinMain;
			
			// A full-screen backdrop inset by 8 pixels. The layout area below is inset further and
			// starts at y = 52, under the 47-pixel close button.
			GUI.Box(new Rect(8,8,Screen.width-16,Screen.height-16),string.Empty);
			
			if (GUI.Button (new Rect (Screen.width-47,0,47,47),string.Empty,"button_Close")) {
				classGeneralUI.toggleOptions = false;
			}
			
			GUILayout.BeginArea(new Rect(16,52,Screen.width-32,Screen.height-68));
			
			// Mute Pickaxe Sound
			
			GUILayout.BeginHorizontal();
			GUILayout.Label("Mute Pickaxe","label_Checkbox",GUILayout.ExpandWidth(true),GUILayout.Height(62));
			sndMutePickaxe = GUILayout.Toggle(sndMutePickaxe,string.Empty,"toggle_CheckBox",GUILayout.Width(62),GUILayout.Height(62));
			GUILayout.EndHorizontal();
			
			// Mute Miners Pickaxe Sound
			
			GUILayout.BeginHorizontal();
			GUILayout.Label("Mute Miners Pickaxe","label_Checkbox",GUILayout.ExpandWidth(true),GUILayout.Height(62));
			sndMuteMiners = GUILayout.Toggle(sndMuteMiners,string.Empty,"toggle_Checkbox",GUILayout.Width(62),GUILayout.Height(62));
			GUILayout.EndHorizontal();
			
			// Mute Random Event Sound
			
			GUILayout.BeginHorizontal();
			GUILayout.Label("Mute Random Events","label_Checkbox",GUILayout.ExpandWidth(true),GUILayout.Height(62));
			sndMuteRandomEvents = GUILayout.Toggle(sndMuteRandomEvents,string.Empty,"toggle_Checkbox",GUILayout.Width(62),GUILayout.Height(62));
			GUILayout.EndHorizontal();
			
			// Mute All Sound
			
			GUILayout.BeginHorizontal();
			GUILayout.Label("Mute All Sounds","label_Checkbox",GUILayout.ExpandWidth(true),GUILayout.Height(62));
			// The assignment inside the condition stores the toggle and tests it in one step. The
			// listener is only switched while the panel is being drawn, so setting
			// sndMuteAllSounds elsewhere changes nothing until the panel is next open.
			if(sndMuteAllSounds = GUILayout.Toggle(sndMuteAllSounds,string.Empty,"toggle_Checkbox",GUILayout.Width(62),GUILayout.Height(62))){
				gameAudio.enabled = false;
			} else {
				gameAudio.enabled = true;
			}
			GUILayout.EndHorizontal();
			
			// Notification - Materials
			
			GUILayout.BeginHorizontal();
			// Mineral.prospectMineral reads this; while it is on, finds are counted in totalMF
			// instead of showing a notification.
			GUILayout.Label("Turn off Materials Notifications","label_Checkbox",GUILayout.ExpandWidth(true),GUILayout.Height(62));
			notTurnOffMaterials = GUILayout.Toggle(notTurnOffMaterials,string.Empty,"toggle_Checkbox",GUILayout.Width(62),GUILayout.Height(62));
			GUILayout.EndHorizontal();
			
			// Notification - Achievements
			
			GUILayout.BeginHorizontal();
			GUILayout.Label("Turn off Achievement Notifications","label_Checkbox",GUILayout.ExpandWidth(true),GUILayout.Height(62));
			notTurnOffAchievements = GUILayout.Toggle(notTurnOffAchievements,string.Empty,"toggle_Checkbox",GUILayout.Width(62),GUILayout.Height(62));
			GUILayout.EndHorizontal();
			
			GUILayout.EndArea();
			
		}
		
	}
	
}
