using UnityEngine;

public class loadTestScript : MonoBehaviour {
public GameObject go;
bool isActive=true;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Each left click flips the target's active state, starting from active.
		if(Input.GetMouseButtonDown(0)){
			        print("asd");
		        if(!isActive){
		        	go.SetActive(true);
		        }else{
		        	go.SetActive(false);
		        }
				isActive = !isActive;
		}
	}
}
