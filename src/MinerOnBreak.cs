/*
 * Shows up to seven decorative resting figures, one for each miner on break. Start places all
 * seven from four prefabs at fixed positions and orientations, and hides them. UpdateMinersOnBreak
 * counts Miner-tagged objects whose onBreak is set and shows the first that many figures. Miner
 * calls it whenever its break state is loaded or toggled, and when it is fired. It writes to the
 * figure fields, so Start here must have run before the first call.
 */
using UnityEngine;
using System.Collections.Generic;

public class MinerOnBreak : MonoBehaviour {

	/// <summary>
	/// Holds the count from the most recent recount. It is only updated inside UpdateMinersOnBreak.
	/// </summary>
	public int lastMinerOnBreakCount;
	public GameObject minerSittingOnGround;
	public GameObject minerSittingOnBox;
	public GameObject minerLayingBack;
	public GameObject minerHoldingTorch;
	
	/// <summary>
	/// The seven figures are created once in Start and never destroyed. Their numbering sets the
	/// order in which they become visible.
	/// </summary>
	GameObject minerOnBreak1;
	GameObject minerOnBreak2;
	GameObject minerOnBreak3;
	GameObject minerOnBreak4;
	GameObject minerOnBreak5;
	GameObject minerOnBreak6;
	GameObject minerOnBreak7;
	GameObject[] Miners;
	/// <summary>
	/// Reused across calls. It is cleared before each refill so that miners from earlier calls are
	/// not counted twice.
	/// </summary>
	List<Miner> listMiners = new List<Miner>();
	
	void Start () {
		// Some prefabs are used more than once: laying back for figures 3, 5 and 7, and sitting on
		// a box for figures 2 and 4. Each copy gets its own position and rotation so they do not
		// overlap.
		minerOnBreak1 = Instantiate(minerSittingOnGround, new Vector3(-1.5f, -0.4f, 2.65f), Quaternion.Euler(new Vector3(0,180,0))) as GameObject;
		minerOnBreak1.SetActive(false);

		minerOnBreak2 = Instantiate(minerSittingOnBox, new Vector3(-1.15f, 0.55f, 3f), Quaternion.Euler(new Vector3(0,90,0))) as GameObject;
		minerOnBreak2.SetActive(false);
			
		minerOnBreak3 = Instantiate(minerLayingBack, new Vector3(2f, -0.3f, 3.4f), Quaternion.Euler(new Vector3(0,270,0))) as GameObject;
		minerOnBreak3.SetActive(false);
		
		minerOnBreak4 = Instantiate(minerSittingOnBox, new Vector3(-0.85f, 0.05f, 3.5f), Quaternion.Euler(new Vector3(0,180,0))) as GameObject;
		minerOnBreak4.SetActive(false);
		
		minerOnBreak5 = Instantiate(minerLayingBack, new Vector3(1.7f, -0.4f, 2.9f), Quaternion.Euler(new Vector3(0,180,0))) as GameObject;
		minerOnBreak5.SetActive(false);

		minerOnBreak6 = Instantiate(minerHoldingTorch, new Vector3(-0.45f, 0f, 3.4f), Quaternion.Euler(new Vector3(0,210,0))) as GameObject;
		minerOnBreak6.SetActive(false);

		minerOnBreak7 = Instantiate(minerLayingBack, new Vector3(2.1f, -0.4f, 2.7f), Quaternion.Euler(new Vector3(0,170,0))) as GameObject;
		minerOnBreak7.SetActive(false);

	}

	public void UpdateMinersOnBreak() {
	
		// Rebuilds the list from scratch on every call, so miners added or destroyed since the
		// last call are picked up without explicit registration.
		Miners = GameObject.FindGameObjectsWithTag("Miner");
		int i = 0;
			
		listMiners.Clear();
		
		for (int t=0; t < Miners.Length; t++) {
			listMiners.Add(Miners[t].GetComponent<Miner>());
		}		

		// Only the flag is counted; positions are not checked. Three miners with onBreak set give
		// 3, which shows figures 1 through 3.
		foreach (Miner m in listMiners) {

			if (m.onBreak) {
				 i++;	
			}
		}
		
		lastMinerOnBreakCount = i;
		
		// Figures switch on in order 1..n; counts of 7 and above show all seven.
		if (i == 0) { //Nobody
			
			minerOnBreak1.SetActive(false);
			minerOnBreak2.SetActive(false);
			minerOnBreak3.SetActive(false);
			minerOnBreak4.SetActive(false);
			minerOnBreak5.SetActive(false);
			minerOnBreak6.SetActive(false);
			minerOnBreak7.SetActive(false);

		} else if (i == 1) { //Somebody
			
			minerOnBreak1.SetActive(true);
			minerOnBreak2.SetActive(false);
			minerOnBreak3.SetActive(false);
			minerOnBreak4.SetActive(false);
			minerOnBreak5.SetActive(false);
			minerOnBreak6.SetActive(false);
			minerOnBreak7.SetActive(false);
		
		} else if (i == 2) {
			
			minerOnBreak1.SetActive(true);
			minerOnBreak2.SetActive(true);
			minerOnBreak3.SetActive(false);
			minerOnBreak4.SetActive(false);
			minerOnBreak5.SetActive(false);
			minerOnBreak6.SetActive(false);
			minerOnBreak7.SetActive(false);

		} else if (i == 3) {
			
			minerOnBreak1.SetActive(true);
			minerOnBreak2.SetActive(true);
			minerOnBreak3.SetActive(true);
			minerOnBreak4.SetActive(false);
			minerOnBreak5.SetActive(false);
			minerOnBreak6.SetActive(false);
			minerOnBreak7.SetActive(false);

		} else if (i == 4) {
			
			minerOnBreak1.SetActive(true);
			minerOnBreak2.SetActive(true);
			minerOnBreak3.SetActive(true);
			minerOnBreak4.SetActive(true);
			minerOnBreak5.SetActive(false);
			minerOnBreak6.SetActive(false);
			minerOnBreak7.SetActive(false);

		} else if (i == 5) {
			
			minerOnBreak1.SetActive(true);
			minerOnBreak2.SetActive(true);
			minerOnBreak3.SetActive(true);
			minerOnBreak4.SetActive(true);
			minerOnBreak5.SetActive(true);
			minerOnBreak6.SetActive(false);
			minerOnBreak7.SetActive(false);

		} else if (i == 6) {
			
			minerOnBreak1.SetActive(true);
			minerOnBreak2.SetActive(true);
			minerOnBreak3.SetActive(true);
			minerOnBreak4.SetActive(true);
			minerOnBreak5.SetActive(true);
			minerOnBreak6.SetActive(true);
			minerOnBreak7.SetActive(false);

		} else if (i >= 7) {
			
			minerOnBreak1.SetActive(true);
			minerOnBreak2.SetActive(true);
			minerOnBreak3.SetActive(true);
			minerOnBreak4.SetActive(true);
			minerOnBreak5.SetActive(true);
			minerOnBreak6.SetActive(true);
			minerOnBreak7.SetActive(true);

		} 
		
	}

}
