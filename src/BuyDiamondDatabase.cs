/*
 * Holds the cash packs behind a static instance; GetInstance returns null until Awake has run.
 */
using UnityEngine;
using System.Collections.Generic;

public class BuyDiamondDatabase : MonoBehaviour
{
	public List<BuyDiamond> data;

	private static BuyDiamondDatabase instance;

	public static BuyDiamondDatabase GetInstance()
	{
		return instance;
	}

	void Awake()
	{
		instance = this;
	}
}
