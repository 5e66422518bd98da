/*
 * Copies fillAmount to the sprite every frame, in edit mode too, so animating the field animates
 * the fill.
 */
using UnityEngine;
using System;

[RequireComponent(typeof(UIWidget))]
[ExecuteInEditMode]
public class AnimatedFill : MonoBehaviour {
	
	UISprite mSprite;
	
	[Range(0, 1)]
	public float fillAmount = 1f;
	
	void Awake(){
		mSprite = GetComponent<UISprite>();
	}
	
	void Update () {
		mSprite.fillAmount = fillAmount;
	}
}
