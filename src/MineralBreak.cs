/*
 * Each frame copies the texture of one object tagged Mineral onto this particle renderer, and
 * empties the particle system once it holds 100 or more particles.
 */
using UnityEngine;

public class MineralBreak : MonoBehaviour {
	
	private Renderer mineralRen;
	
	void Update () {
		
		GameObject mineral = GameObject.FindGameObjectWithTag("Mineral");
		
		if(mineral){
			mineralRen = mineral.GetComponent<Renderer>();
			this.renderer.material.mainTexture = mineralRen.material.mainTexture;
		}
		
		if(particleSystem.particleCount >= 100){
			particleSystem.Clear();
		}
	}
}
