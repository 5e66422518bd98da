/*
 * Animates one chestnut down to a random landing row, then through squash-and-bounce jumps and a
 * flight into the bucket. Init must run on each reuse, because it stops coroutines, removes
 * leftover tweens and picks the landing row and depth scale. FixedUpdate moves the chestnut toward
 * the landing point until it arrives, and JumpCoroutine and CollisionAnimation play squash tweens.
 * JumpToBucketCoroutine hands movement over to TweenPosition by setting jumpToBucket.
 */
using UnityEngine;
using System.Collections;

public class SeedControl : MonoBehaviour {
	public float endPostition;
	public float speed;
	private float slope;
	private float finalScale;

	public float minRotation;
	public float maxRotation;

	private Vector3 nextPosition;

	public UISprite sprite;

	private Vector3 originScale;

	private float rotationAngle;
	private float velocity;
	private bool isJumping;

	private bool jumpToBucket = false;
	
	public float minJumpHeight;
	public float maxJumpHeight;
	
	public float minJumpTime;
	public float maxJumpTime;

	private float randomJumpHeight;

    public GameObject topTarget;
    public GameObject bucket;

    public float maxScale = 1f;
    public float minScale = 0.8f;
    public float maxY = -370f;
    public float minY = -250f;
    public float minScaleRatio = 0.1f;
    public float maxScaleRatio = 0.4f;
    public float maxTweenScaleDuration = 0.15f;
    public float minTweenScaleDuration = 0.05f;

    /// <summary>
    /// The collider and sprite stay off until setup is done. The landing y is drawn between -370
    /// and -250 by default, and scale is linear in it: 1 at maxY and 0.8 at minY. For y -310 the
    /// slope is 0.2 / -120, so finalScale is 0.9.
    /// </summary>
    public void Init()
    {        
        collider2D.enabled = false;
        sprite.enabled = false;
        StopAllCoroutines();
        jumpToBucket = false;
        isJumping = false;
        velocity = 0;
        if( GetComponent<TweenPosition>() )
            Destroy( GetComponent<TweenPosition>() );
        
        if( GetComponent<TweenScale>() )
            Destroy( GetComponent<TweenScale>() );

        endPostition = Random.Range(maxY, minY);
        slope = ( maxScale - minScale ) / ( maxY - minY);        
        finalScale = slope * ( endPostition - minY ) + minScale;

        transform.localScale = new Vector3(finalScale, finalScale, transform.localScale.z);

        nextPosition = new Vector3(transform.localPosition.x, endPostition, transform.localPosition.z);

        rotationAngle = Random.Range(minRotation, maxRotation);

        originScale = transform.localScale;

        sprite.enabled = true;
        collider2D.enabled = true;
    }

    /// <summary>
    /// Velocity grows by speed on each fixed step, so the fall accelerates, and MoveTowards never
    /// passes nextPosition. Once at or below the landing y, the chestnut stays put unless a jump is
    /// under way; during the bucket flight the tweens move it instead.
    /// </summary>
    void FixedUpdate () {
        if (jumpToBucket == true)
            return;
        //when the object arrive the destined position, it end the update
        if ( transform.localPosition.y <= endPostition && !isJumping) {
            velocity = 0;
            return;
        }
        //rotation to simulate the falling effect
        transform.localRotation *= Quaternion.AngleAxis(rotationAngle, new Vector3(0, 0, 1));

        velocity += speed;
        transform.localPosition = Vector3.MoveTowards(transform.localPosition, nextPosition, velocity
            * Time.deltaTime);
    }
    
    /// <summary>
    /// Squashes to (1+r, 1-r) times finalScale, stretches to the reverse, then tweens back; with r
    /// 0.2 and finalScale 0.9 the squash is 1.08 by 0.72. It then kicks the body up with an impulse
    /// and zeroes its velocity after 0.25 s, after which FixedUpdate pulls it back to the landing
    /// row.
    /// </summary>
    private IEnumerator JumpCoroutine(){

		float randomScaleRatio = Random.Range(minScaleRatio, maxScaleRatio);
		float randomTweenScaleDuration = Random.Range(minTweenScaleDuration, maxTweenScaleDuration);

		WaitForSeconds tweenWFS = new WaitForSeconds(randomTweenScaleDuration);
		Vector3 firstTweenScale = new Vector3 (finalScale * (1 + randomScaleRatio), finalScale * (1-randomScaleRatio), 1f);
		Vector3 secondTweenScale = new Vector3 (finalScale * (1-randomScaleRatio), finalScale * (1+randomScaleRatio), 1f);

		TweenScale.Begin( gameObject, randomTweenScaleDuration, firstTweenScale );
		yield return tweenWFS;
		TweenScale.Begin( gameObject, randomTweenScaleDuration, secondTweenScale );
		yield return tweenWFS;
		TweenScale.Begin( gameObject, randomTweenScaleDuration, originScale );


        randomJumpHeight = Random.Range(minJumpHeight, maxJumpHeight);
        float randomJumpTime = Random.Range(minJumpTime, maxJumpTime);

        Vector3 originPos = transform.position;

        isJumping = true;
        velocity = 0;

        rigidbody2D.AddForce(Vector2.up * randomJumpHeight, ForceMode2D.Impulse);

        yield return new WaitForSeconds(0.25f);
		// reset the velocity to stop object jump
		rigidbody2D.velocity = Vector2.zero;
        isJumping = false;
    }

    /// <summary>
    /// Snaps to the landing row, so the next FixedUpdate treats the chestnut as landed.
    /// </summary>
    public void FastForward()
    {
        transform.localPosition = new Vector3(transform.localPosition.x, endPostition, transform.localPosition.z);
    }

    public void Jump()
    {
        StartCoroutine(JumpCoroutine());
    }

    public void JumpToBucket()
    {   
        StartCoroutine(JumpToBucketCoroutine());
    }

    /// <summary>
    /// Making the collider a trigger lets the chestnut pass through solid colliders. After the
    /// squash finishes, it tweens to topTarget plus 0.6 of its own position, then after 1.5 s to
    /// the bucket's position.
    /// </summary>
    private IEnumerator JumpToBucketCoroutine()
    {
        collider2D.isTrigger = true;
		// collosion animation
		yield return StartCoroutine(CollisionAnimation());

        jumpToBucket = true;

        randomJumpHeight = Random.Range(minJumpHeight, maxJumpHeight);
        float randomJumpTime = Random.Range(minJumpTime, maxJumpTime);
        
        Vector3 originPos = transform.localPosition;

        TweenPosition.Begin(gameObject, randomJumpTime, new Vector3( topTarget.transform.localPosition.x + transform.localPosition.x * 0.6f, topTarget.transform.localPosition.y+transform.localPosition.y * 0.6f, topTarget.transform.localPosition.z ));
        yield return new WaitForSeconds(1.5f);
        TweenPosition.Begin( gameObject, randomJumpTime, bucket.transform.localPosition );
    }

	IEnumerator CollisionAnimation(){
		float randomScaleRatio = Random.Range(minScaleRatio, maxScaleRatio);
		float randomTweenScaleDuration = Random.Range(minTweenScaleDuration, maxTweenScaleDuration);
		
		WaitForSeconds tweenWFS = new WaitForSeconds(randomTweenScaleDuration);
		Vector3 firstTweenScale = new Vector3(finalScale * (1 + randomScaleRatio), finalScale * (1 - randomScaleRatio), 1f);
		Vector3 secondTweenScale = new Vector3(finalScale * (1 - randomScaleRatio), finalScale * (1 + randomScaleRatio), 1f);
		
		TweenScale.Begin(gameObject, randomTweenScaleDuration, firstTweenScale);
		yield return tweenWFS;
		TweenScale.Begin(gameObject, randomTweenScaleDuration, secondTweenScale);
		yield return tweenWFS;
		TweenScale.Begin(gameObject, randomTweenScaleDuration, originScale);
		yield return tweenWFS;
	}

	/// <summary>
	/// Any 2D collision plays the squash, which ends back at the originScale set by Init.
	/// </summary>
	void OnCollisionEnter2D( Collision2D coll ){
		StartCoroutine(CollisionAnimation());
	}
}
