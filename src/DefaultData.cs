using UnityEngine;
using System.Collections.Generic;

public class DefaultData : MonoBehaviour {

	public Player playerDefaultData;
	public List<UpgradeItem> upgradeItemDefaultData;
	public NewsData newsDefaultData;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
