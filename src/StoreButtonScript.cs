/*
 * Opens the store scene when clicked.
 */
using UnityEngine;

public class StoreButtonScript : MonoBehaviour
{
	void OnClick()
	{
		Application.LoadLevel("StoreScene");
	}
}
