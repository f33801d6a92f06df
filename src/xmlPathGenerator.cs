/*
 * When started, prints to the console a myPaths element holding one myPath per assigned object,
 * giving its world x and y with z fixed at 0.
 */
using UnityEngine;

public class xmlPathGenerator : MonoBehaviour
{

	public GameObject[] childrenOfRoot;

	void Start ()
	{
		string vPaths = "<myPaths>";
		vPaths += "\n";		
		for(int i = 0; i < childrenOfRoot.Length; i++)
		{
			vPaths += "<myPath x=\"" + childrenOfRoot[i].transform.position.x + "\" y=\"" + childrenOfRoot[i].transform.position.y + "\" z=\"0\"></myPath>";
			vPaths += "\n";
		}
		vPaths += "</myPaths>";
		print(vPaths);
	}
	// Update is called once per frame
	void Update ()
	{
	}
}
