using UnityEngine;

/// <summary>
/// Every method body is empty, so this component has no behaviour.
/// </summary>
public class bannerBig : MonoBehaviour 
{

	// Use this for initialization
	void Start () 
	{
	}

	
	// Update is called once per frame
	void Update () 
	{
	
	}

	public void cross()
	{
	}


}
