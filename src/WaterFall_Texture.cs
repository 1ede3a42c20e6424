/*
 * Scrolls the mesh material's texture vertically at speed units per second, so the offset keeps
 * growing each frame.
 */
using UnityEngine;



public class WaterFall_Texture : MonoBehaviour {
	
	private Material mat;

	public float speed;





	void Start() {

		mat = GetComponent<MeshRenderer>().material;


	}

	void Update() {
		
		mat.mainTextureOffset=new Vector2(0,mat.mainTextureOffset.y+speed*Time.deltaTime);
		

	}



	

	

	
}
