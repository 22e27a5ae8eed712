using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

public class splash : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
		StartCoroutine(loadMenu());
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	/// <summary>
	/// The splash lasts one second, then the "menu" scene loads.
	/// </summary>
	IEnumerator loadMenu()
	{
		yield return new WaitForSeconds(1f);
		SceneManager.LoadScene("menu");

	}

}
