/*
 * Draws a spinning mineral icon in the UI corner. Start copies the tagged Mineral's texture into
 * this object's material. Update repositions the icon and, using Player's 55-mineral threshold,
 * shows either the object named Mineral or the one named NanoCrystal. FixedUpdate spins it.
 */
using UnityEngine;

public class RenderMineral : MonoBehaviour {
	public Camera CameraUI;

	public Player classPlayer;

	public Renderer rendMineral;

	void Start(){
		GameObject objMineral = GameObject.FindGameObjectWithTag("Mineral");
		rendMineral = objMineral.GetComponent<Renderer>();
		// Writing to sharedMaterial changes every renderer that uses this material, not just this
		// one.
		renderer.sharedMaterial.mainTexture = rendMineral.renderer.sharedMaterial.mainTexture;
	}

	void Update(){
		GameObject objPlayer = GameObject.FindGameObjectWithTag("Player");
		classPlayer = objPlayer.GetComponent<Player>();
		
		// Screen y is measured from the bottom, so Screen.height − 76 sits near the top edge, one
		// unit in front of the UI camera.
		Vector3 mineralPos = CameraUI.ScreenToWorldPoint (new Vector3(64, Screen.height-76, 1)); // ~ Calculate upper left corner of mineral icon
		transform.position = mineralPos;

		if (classPlayer.playerMineral <= 55){
			switch (name){
				case "Mineral":
					renderer.enabled = true;
					break;
				case "NanoCrystal":
					renderer.enabled = false;
					break;
			}
		}
		else {
			switch (name){
				case "Mineral":
					renderer.enabled = false;
					break;
				case "NanoCrystal":
					renderer.enabled = true;
					break;
			}
		}
	}
	
	void FixedUpdate(){
		// Runs on the fixed timestep, so the spin rate does not depend on frame rate.
		transform.Rotate(new Vector3(0, 0, -1.5f));
	}
}
