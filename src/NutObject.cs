/*
 * Moves one nut. It hops along random three-point paths built by the RandomDestination on the
 * PotPosition object and shrinks or grows with its height. It cross-fades between its raw and
 * cooked sprites, and it can be tweened into the bucket and destroyed. isJumping and isAnimating
 * make a hop coroutine that starts while another is running end at once. A reset cycle runs
 * returnOrigin, then initNut, which blocks Jump through isIniting until onCollider starts the next
 * hop. PlayerDatabase's nutChanged flag carries the cooked look across cycles.
 */
using UnityEngine;
using System.Collections;

public class NutObject : MonoBehaviour {

	public GameObject topTarget;                       
    public GameObject bucket;   
    public GameObject pot;
    public UISprite originSprite;
    public UISprite cookSprite;
	public LayerMask mask;
	public float minScaleRatio = 0.1f;				
	public float maxScaleRatio = 0.4f;				               
	public float minTweenScaleDuration = 0.05f;			
	public float maxTweenScaleDuration = 0.15f;			
	public float minMagnitudeToPlayAnimation = 0.5f;	

	public float minHeight = -400;                    // min height of the box 
	public float maxHeight = -830;                    // max height of the box
	public float minHeightLocal = -400;                    // min height of the box 
	public float maxHeightLocal = -830;      
	public float minScale = 0.8f;                     // min scale of the box
	public float maxScale = 1f;                       // max scale of the box

    public float minJumpHeight = 100;                    // min jump height 
    public float maxJumpHeight = 300;                    // max jump height


	private Rigidbody2D rb;
	private Collider2D col;
	private iTween tween;

	private bool isInit;
	private bool isAnimating;								// is jumping/animating

	private bool isJumpingToPot;							// is jumping to pot

	private bool isJumping;

	private float finalScale;								// the final scale factor of the box
	private float slope;	

	private Vector3[] currentPath;							// current path
	
	private RandomDestination randomDestination;			// the GetRandomPath() helper

	public bool isReturn;

    private bool isIniting;

	
	#region Init
	private void Awake(){
		Init();
	}

	private void Init(){

		if(isInit){
			return;
		}
			
		rb = rigidbody2D;										// reference for the rigidbody2D
		col = collider2D;										// reference for the collider2D
		// tween and randomDestination both come from the object named PotPosition, so it must
		// exist with iTween and RandomDestination components when Awake runs.
		tween = GameObject.Find("PotPosition").GetComponent<iTween>();
		// With the defaults, (1 - 0.8) / (-830 - (-400)) ≈ -0.000465 per unit, so CalculateScale
		// gives 0.8 at y = -400 and 1.0 at y = -830: the lower the nut, the larger it is.
		slope = (maxScale - minScale) / (maxHeight - minHeight);				// calculate the slope for the curve function
		randomDestination = GameObject.Find("PotPosition").GetComponent<RandomDestination>();
	}

	#endregion

    public void FastJumpToPot() {
        // Places the nut at a random local height below the pot, level with the pot in z and with
        // a random spin. It then sets the scale for its new world position at once through a
        // zero-length TweenScale.
        transform.localPosition = new Vector3 (transform.localPosition.x, pot.transform.localPosition.y + Random.Range(minHeightLocal, maxHeightLocal), pot.transform.localPosition.z);
        transform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, Random.Range(-1000f, 1000f)));
        float finalScale = CalculateScale (transform.position);
        TweenScale.Begin (gameObject, 0f, new Vector3(finalScale, finalScale, finalScale));
    }

    public void startChangeSprite() {
        // Skipped while the nut is being returned. Sets nutChanged so onCollider re-applies the
        // cooked look after later landings, then restarts both alpha tweens so the cooked sprite
        // fades from 0 to 1 over one second.
        if (isReturn == false) {
            PlayerDatabase.GetInstance().data.nutChanged = true;
            cookSprite.gameObject.GetComponent<TweenAlpha>().from = 0f;
            cookSprite.gameObject.GetComponent<TweenAlpha>().to = 1f;
            cookSprite.gameObject.GetComponent<TweenAlpha>().duration = 1f;
            originSprite.gameObject.GetComponent<TweenAlpha>().ResetToBeginning();
            cookSprite.gameObject.GetComponent<TweenAlpha>().ResetToBeginning();
            originSprite.gameObject.GetComponent<TweenAlpha>().enabled = true;
            cookSprite.gameObject.GetComponent<TweenAlpha>().enabled = true;
        }
    }

    public void returnOrigin() {
        // Stops both fades and restarts only the cooked one, now fading from 1 to 0 in 0.8 s;
        // isReturn makes startChangeSprite ignore calls until initNut clears it.
        this.isReturn = true;
        originSprite.gameObject.GetComponent<TweenAlpha>().enabled = false;
        cookSprite.gameObject.GetComponent<TweenAlpha>().enabled = false;
        cookSprite.gameObject.GetComponent<TweenAlpha>().from = 1f;
        cookSprite.gameObject.GetComponent<TweenAlpha>().to = 0f;
        cookSprite.gameObject.GetComponent<TweenAlpha>().duration = 0.8f;
        cookSprite.gameObject.GetComponent<TweenAlpha>().ResetToBeginning();
        cookSprite.gameObject.GetComponent<TweenAlpha>().enabled = true;
    }

    public void initNut() {
        // Acts only after returnOrigin. The alphas snap to the raw sprite, and while the
        // TweenPosition replays, isIniting blocks Jump and the circle collider stays off.
        if (isReturn == true) {
            this.isReturn = false;
            this.isIniting = true;
            this.GetComponent<CircleCollider2D>().enabled = false;
            originSprite.alpha = 1;
            cookSprite.alpha = 0;
            this.GetComponent<TweenPosition>().ResetToBeginning();
            this.GetComponent<TweenPosition>().enabled = true;
        }
    }

    public void onCollider() {
        // Ends the reset cycle: starts a hop, reopens Jump and tells GamePlayManager the return is
        // over. Because isReturn is already false, the cooked fade can run again when nutChanged
        // is set.
        StartCoroutine (JumpCoroutine2());
        this.isIniting = false;
        GamePlayManager.GetInstance().setIsReturning(false);
        if (PlayerDatabase.GetInstance().data.nutChanged == true) {
            startChangeSprite();
        } 
    }

    IEnumerator JumpCoroutine2()
    {
        // Same hop as JumpCoroutine, whose loops are traced there, but without extra height on the
        // middle point.
        if(isJumping || isAnimating){
			yield break;
		}
		
		col.enabled = false;
		col.isTrigger = false;
		isJumping = true;
		
        currentPath = randomDestination.GetRandomPath(transform);
		currentPath[1] = new Vector3(currentPath[1].x,currentPath[1].y, currentPath[1].z);
		StartCoroutine(ScaleCoroutine(currentPath));
		
		TweenRotation.Begin(gameObject, 0.1f, Quaternion.Euler(new Vector3(0f, 0f, Random.Range(-1000f, 1000f))));
		
		float decay = 0.1f;
		float speed = 0;
		int i = 0;
		
		//变速运动-开始
		for(float percentage = 0; percentage <=1f; percentage += decay){
			decay = decay - 0.001f;
			
            speed = tween.linear(0.1f, 0.5f, percentage);
			iTween.PutOnPath(gameObject, currentPath, speed);
			yield return new WaitForFixedUpdate();
		}
		
		for(float percentage = 0; percentage <=1f ; percentage += decay){
			decay = decay + 0.001f;
			
			speed = tween.linear(0.5f, 1f, percentage);
			iTween.PutOnPath(gameObject, currentPath, speed);
			yield return new WaitForFixedUpdate();
		}
		
		//变速运动-结束
		
		currentPath = null;
		isJumping = false;
		col.enabled = true;
    }

	public void JumpToPot(){
	}
	
	public void Jump(){
		// Ignored between initNut and onCollider.
		if (isIniting == false) {
			StartCoroutine (JumpCoroutine());
		}
	}

    public Vector2 GetRandomDirection(){
		return new Vector2(Random.Range(-1f,1f), Random.Range(-1f,1f));
	}

	private IEnumerator JumpCoroutine(){
		
		if(isJumping || isAnimating){
			yield break;
		}
		
		// The collider is off for the whole hop and switched on only at the end, so the nut takes
		// no collisions mid-air.
		col.enabled = false;
		col.isTrigger = false;
		isJumping = true;

		currentPath = randomDestination.GetRandomPath(transform);
		// Raises the middle point by 100 to 300 so the path bulges upward into an arc.
		currentPath[1] = new Vector3(currentPath[1].x,currentPath[1].y + Random.Range(minJumpHeight, maxJumpHeight), currentPath[1].z);
		// Scaling runs as its own coroutine for 58 fixed updates, longer than the 22 of the hop,
		// so the size keeps changing briefly after landing.
		StartCoroutine(ScaleCoroutine(currentPath));

		TweenRotation.Begin(gameObject, 0.1f, Quaternion.Euler(new Vector3(0f, 0f, Random.Range(-1000f, 1000f))));
		
		float decay = 0.1f;
		float speed = 0;
		int i = 0;

        //变速运动-开始

		for(float percentage = 0; percentage <=1f; percentage += decay){
			// decay shrinks before it is added, so steps go 0.099, 0.098 and so on. The body runs
			// 11 times at percentages 0 to about 0.945, placing the nut from 0.1 to about 0.48 of
			// the path, one position per fixed update.
			decay = decay - 0.001f;
			
            speed = tween.linear(0.1f, 0.5f, percentage);
			iTween.PutOnPath(gameObject, currentPath, speed);
			yield return new WaitForFixedUpdate();
		}
		
		// decay continues from about 0.089 and now grows by 0.001 a step, so this half also runs
		// 11 times and covers 0.5 to about 0.97 of the path.
		for(float percentage = 0; percentage <=1f ; percentage += decay){
			decay = decay + 0.001f;
			
			speed = tween.linear(0.5f, 1f, percentage);
			iTween.PutOnPath(gameObject, currentPath, speed);
			yield return new WaitForFixedUpdate();
		}

        //变速运动-结束

		currentPath = null;
		isJumping = false;
		col.enabled = true;
	}

	// apply the curve function 
	private float CalculateScale(Vector3 pos){
		return slope * (pos.y - minHeight) + minScale;
	}

	// scale from initial to final
	private IEnumerator ScaleCoroutine(Vector3[] path){

		// Only the first and last points set the scales. Step i blends by i * 0.0172413 (about
		// 1/58), so the last step, i = 57, reaches about 0.983 of the change; z scale is left
		// alone.
		float fromScale = CalculateScale(path[0]);
		float toScale = CalculateScale(path[path.Length - 1]);

	    for(int i=0; i<58; i++){
			finalScale = tween.linear(fromScale, toScale, 0.0172413f*i);
			transform.localScale = new Vector3(finalScale, finalScale, transform.localScale.z);
			yield return new WaitForFixedUpdate();
		}
	}

	// tween the box towards the bucket
	public void JumpToBucket(){
		StartCoroutine(JumpToBucketCoroutine());
	}

	// tween the box towards the pot
	private IEnumerator JumpToPotCoroutine(){

		// Both flags stay set for the 0.5 s tween, so any hop started in that time exits at once.
		isAnimating = true;
		isJumpingToPot = true;
		
		TweenRotation.Begin(gameObject, 0.4f, Quaternion.Euler(new Vector3(0f, 0f, Random.Range(-1000f, 1000f))));

		TweenPosition tp = TweenPosition.Begin(gameObject, 0.5f, new Vector3(transform.localPosition.x, pot.transform.localPosition.y + Random.Range(minHeightLocal, maxHeightLocal), pot.transform.localPosition.z));
		yield return new WaitForSeconds(0.5f);
		
		isAnimating = false;
		isJumpingToPot = false;
	}
	
	// tween the box towards the bucket
	private IEnumerator JumpToBucketCoroutine(){
		// The hop coroutines set isTrigger back to false.
		col.isTrigger = true;
		
		Vector3 originPos = transform.localPosition;
		
		Vector3 targetPos = topTarget.transform.localPosition;
		// Aims at topTarget offset by 60% of the nut's local x and y, with topTarget's z; e.g.
		// topTarget (0, 500) and nut (100, -200) give (60, 380).
		Vector3 finalPosition = new Vector3 (targetPos.x + transform.localPosition.x * 0.6f, topTarget.transform.localPosition.y + transform.localPosition.y * 0.6f, topTarget.transform.localPosition.z);

		TweenPosition.Begin(gameObject, 1.2f, finalPosition);
		// Waits 0.3 s past the 1.2 s tween, then moves into the bucket over 1 s and destroys the
		// nut as that time ends.
		yield return new WaitForSeconds(1.5f);

		TweenPosition.Begin(gameObject, 1f, bucket.transform.localPosition);
		yield return new WaitForSeconds(1.0f);
		
		Destroy(gameObject);
	}


	// Debug
	public void OnDrawGizmos(){
		// currentPath is null between hops, so a path is drawn only during one.
		if(currentPath != null){
			iTween.DrawPath(currentPath);
		}	
	}
}
