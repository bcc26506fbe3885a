using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Beangroup manager script for game scene only, don't use it in title
/// </summary>
public class BeanGroupManager : MonoBehaviour {

	public GameObject[] beanGroupsPool;

	private ArrayList movingBeans = null;

	// Use this for initialization
	void Start () {
		// Speed is raised to at least 600.
		if (GameManager.speed < 600) {
			GameManager.speed = 600;
		}
		movingBeans = new ArrayList();
		//Add beans at start
		GameObject beans = NGUITools.AddChild(this.gameObject, beanGroupsPool[2]);
		beans.transform.localPosition = new Vector3(-800, -200, 0);
		beans.SetActive(true);
		movingBeans.Add(beans);
	}

	// Update is called once per frame
	void LateUpdate () {
		if (GameManager.gameStatus != GameStatus.GameStatusRun)
			return;
		for(int i = 0; i < movingBeans.Count; i ++){
			GameObject beans = (GameObject)movingBeans[i];
			// The Lerp gives speed*dt per frame, so speed 600 moves 600 units per second. Y is
			// kept.
			beans.transform.localPosition = new Vector3 (Mathf.Lerp (beans.transform.localPosition.x, beans.transform.localPosition.x - GameManager.speed * 0.2f, 5 * Time.deltaTime), beans.transform.localPosition.y, 0);
			if(CheckAndResetPos(beans)){
				// The current element was removed and the next one shifted into index i, so i is
				// checked again.
				i--;
			}
		}
	}

	/// <summary>
	/// Adds the bean in random level.
	/// </summary>
	public void AddBean(){
		StartCoroutine(AddBeans());
	}

	IEnumerator AddBeans(){
		// The integer Range excludes the upper bound, so every pool entry can be picked.
		int beanIndex = UnityEngine.Random.Range (0, beanGroupsPool.Length);
		GameObject beans = NGUITools.AddChild (this.gameObject, beanGroupsPool [beanIndex]);
		if (beans) {
			// Gives y from -100 to -1.
			int ypos = UnityEngine.Random.Range (-100, 0);
			beans.transform.localPosition = new Vector3 (0, ypos, 0);
			beans.SetActive (true);
			movingBeans.Add (beans);
		}	
		yield return 0;
	}

	private bool CheckAndResetPos(GameObject beans){
		// Groups are removed and destroyed once they are 3072 units left of the parent's origin.
		if (beans.transform.localPosition.x < -3072) {
			movingBeans.Remove(beans);
			Destroy(beans);
			return true;
		}
		return false;
	}
}
