/*
 * Drives one walking crowd member, either a buyer or a thief. SetAttributes sets its facing and
 * depth-based scale. FixedUpdate then moves it through the Rigidbody on each step unless a buy, a
 * steal or the head intro holds it still. Entering the BuyArea trigger starts the buy wait or the
 * steal, and clicking a thief knocks it off screen. The DestroyArea trigger removes the unit from
 * CrowdManager's lists and returns it to the TrashMan pool, while queuing is coordinated through
 * the Messenger Queue event and CrowdManager.NeedToQueue.
 */
using UnityEngine;
using System.Collections;

public class BaseUnit : MonoBehaviour {
	public enum Direction{ ToLeft = -1, ToRight = 1};
	public enum BuyAction{ None, Steal, Special};
	
	public delegate void OnDestroy();
	public delegate void OnSteal();
	public delegate void ReturnGold();

	public int id;

	public int scale = 25;

	public float ScaleFactor = 1f;

	public BaseUnit.Direction direction;

	public float moveSpeed;
	public float QueueTime;
	public float isStealmoveSpeed;
	public BaseUnit.BuyAction buyAction;

	public GameObject attackeffect;

	public bool isShowHead;

	private bool iseffectplayed = false;
	private bool playedhitsound = false;
	public bool isQueue;
	
	public BaseUnit.OnDestroy onDestroy;
	public BaseUnit.OnSteal onSteal;
	public BaseUnit.ReturnGold returnGold;

	public int animFramerate;
	public string animNamePrefix;
	
	private Rigidbody rb;
	
	private bool isStealing;
	private bool isBuying;
	
	private BaseUnitDatabase baseUnitDB;
	private PlayerDatabase playerDB;
	private ChestnutDatabase chestnutDB;
	
	private float slope;
	private float finalScale;

	public decimal stealGold;
	public GameObject move;
	public GameObject back;
	public GameObject pack;
	public GameObject showhead;
	public string Queue_anim;
	public string Walk_anim;
	public SpriteRenderer shadow;
	private bool stealAction = false;

	private bool isStart = false;

	private CrowdManager crowdManager;
	private Vector3 movePos;
	private Vector3 temp;
	public float depth;

	public bool isSteal;
	public bool isBuy;

    public bool isClick = false;
	private bool isReturn = false;
	/// <summary>
	/// Speed captured in Awake; OnEnable restores moveSpeed from it because queuing overwrites
	/// moveSpeed with 0 or 0.07.
	/// </summary>
	private float walkSpeed;
	
	/*
	 * Attributes Setting
	 */
	public void SetAttributes(Direction d, BuyAction b){
		
		SetDirection (d);

		buyAction = b;

		CalculateScale ();

	}
	
	/*
	 * Unity methods
	 */
	void Awake(){
		baseUnitDB = BaseUnitDatabase.GetInstance();
		playerDB = PlayerDatabase.GetInstance();
		chestnutDB = ChestnutDatabase.GetInstance();
		// Units with a UISpriteAnimation get no Rigidbody here; the others get one with gravity
		// off, so MovePosition alone moves them.
		if(GetComponent<UISpriteAnimation>() == null){
			if(rigidbody == null)
				rb = gameObject.AddComponent<Rigidbody>();
			else
				rb = rigidbody;
			rb.useGravity = false;
		}
		
		walkSpeed = moveSpeed;

		Messenger.AddListener("Queue",Queue);
	}
	
	void Start(){
		crowdManager = CrowdManager.GetInstance();
		
		isStart = true;

		if(isShowHead)
			StartCoroutine(ShowHead());

		if(isQueue)
			InvokeRepeating("Queue",1f,1f);

	}

	/*
	 * A unit taken again from the pool (TrashMan.spawn) starts its walk as a new one does:
	 * Awake and Start ran for its first walk only.
	 */
	void OnEnable(){
		if(!isStart)
			return;
		iseffectplayed = playedhitsound = stealAction = isStealing = isBuying = isSteal = isBuy = isClick = isReturn = false;
		moveSpeed = walkSpeed;
		move.SetActive(true);
		back.SetActive(false);
		pack.SetActive(false);
		shadow.enabled = true;
		attackeffect.GetComponent<SpriteRenderer>().enabled = false;
		CancelInvoke("Queue");
		InvokeRepeating("Queue",1f,1f);
	}

	IEnumerator ShowHead()
	{	
		showhead.SetActive (true);
		move.SetActive (false);
		yield return new WaitForSeconds(2.03f);
		showhead.SetActive (false);
		move.SetActive (true);

		isShowHead = false;
	}
	
	/// <summary>
	/// A thief starts stealing at most once per walk through the stealAction guard, but a buyer
	/// starts a new buy wait on each entry into the BuyArea.
	/// </summary>
	void OnTriggerEnter(Collider c){
		if(c.gameObject.tag.Equals("BuyArea")){
			if(buyAction != BuyAction.None){
				if(!stealAction) {
					stealAction = true;
					StartCoroutine(StealCoroutine());
				}
			}
			else{
				
				StartCoroutine(BuyCoroutine());
			}
		}
		else if(c.gameObject.tag.Equals("DestroyArea")){
			
			CrowdManager.GetInstance().Queue_List.Remove(this.gameObject);
			CrowdManager.GetInstance().nonQueueList.Remove(this.gameObject);
			
			DestroyObject();
		}
	}
	
	void DestroyObject(){
		
		if(onDestroy != null)
			onDestroy();
		
		if(buyAction != BuyAction.None){
			PlayerDatabase.GetInstance().data.existThief = false;
		}
		
		TrashMan.despawn(gameObject);
	}
	
	/// <summary>
	/// While buying or stealing, the unit is pinned in place; during the head intro neither branch
	/// runs. Inside FixedUpdate, Time.deltaTime is the fixed step used for the QueueTime countdown.
	/// </summary>
	void FixedUpdate(){
		if(!isStealing && !isBuying && !isShowHead){
			Move(isSteal);
		}
		else if(isStealing || isBuying){
			Stop ();
		}

		if (QueueTime > 0)
						QueueTime -= Time.deltaTime;

	}
	
	/// <summary>
	/// Scale grows linearly with local y, from minScale at minY to maxScale at maxY, both
	/// multiplied by ScaleFactor. With scales 0.5 and 1, minY 0, maxY 100 and y 50, finalScale is
	/// 0.75, so the y scale is 0.75 * 25 = 18.75. The x scale takes the sign of -direction to
	/// mirror the sprite, and z is negated.
	/// </summary>
	public void CalculateScale(){
		if( crowdManager == null )
			crowdManager = CrowdManager.GetInstance();
		
		float maxScale = crowdManager.maxScale * ScaleFactor;
		float minScale = crowdManager.minScale * ScaleFactor;
		float maxY = crowdManager.maxY;
		float minY = crowdManager.minY;
		slope = ( maxScale - minScale ) / ( maxY - minY);
		finalScale = slope * ( transform.localPosition.y - minY ) + minScale;
		transform.localScale = new Vector3( finalScale * (int)direction * -1f* scale, finalScale * scale, finalScale  * -1f* scale );
	}
	
	/// <summary>
	/// Handles four cases: walking while not clicked, a knocked-off buyer, a knocked-off thief, and
	/// a click before the hit effect shows. That last case starts PlayEffect, and a later step
	/// takes a fly-off branch once iseffectplayed is set.
	/// </summary>
	private void Move(bool getIsSteal){
		temp = transform.localPosition;
		temp.z = depth;
		transform.localPosition = temp;
		if(!isClick) {
			if(getIsSteal)
				movePos = new Vector3(transform.position.x + (int)direction * Time.deltaTime * isStealmoveSpeed, transform.position.y, transform.position.z);
			else
				movePos = new Vector3(transform.position.x + (int)direction * Time.deltaTime * moveSpeed*1.2f, transform.position.y, transform.position.z);

			rigidbody.MovePosition(movePos);
		}
        else if(!getIsSteal && isClick && iseffectplayed) {
			if(playedhitsound == false)
			{
				Messenger.Broadcast("HitThief_Sound");
				playedhitsound = true;
			}
			// Flips the x scale sign and flies against its facing at 14 times moveSpeed, rising
			// 0.6 units per second and spinning 900 degrees per second.
			transform.localScale = new Vector3( finalScale * (int)direction * scale, finalScale * scale, finalScale  * -1f* scale );
			movePos = new Vector3(transform.position.x + (int)direction * -1 * Time.deltaTime * moveSpeed*14f, transform.position.y+0.6f*Time.deltaTime, transform.position.z);
			transform.Rotate(Vector3.back, Time.deltaTime*900f*(int)direction * -1f);
			rigidbody.MovePosition(movePos);
		}
        else if(getIsSteal && isClick && iseffectplayed) {
			if(playedhitsound == false)
			{
				Messenger.Broadcast("HitThief_Sound");
				playedhitsound = true;
			}
			movePos = new Vector3(transform.position.x + (int)direction * Time.deltaTime * moveSpeed*14f, transform.position.y + 0.6f*Time.deltaTime, transform.position.z);
			transform.Rotate(Vector3.back, Time.deltaTime*900f*(int)direction);
			rigidbody.MovePosition(movePos);
		}
		else{
			StartCoroutine(PlayEffect());
		}
	}

	IEnumerator PlayEffect()
	{
		attackeffect.GetComponent<SpriteRenderer>().enabled = true;
		attackeffect.GetComponent<Animator>().enabled = true;
		yield return null;
		iseffectplayed = true;
	}
	
	private void Stop(){
		temp = transform.localPosition;
		temp.z = depth;
		transform.localPosition = temp;
		if(buyAction == BuyAction.None)
		{
			move.SetActive(false);
			back.SetActive(true);
		}

		rigidbody.MovePosition(new Vector3(transform.position.x + (int)direction * Time.deltaTime *0f, transform.position.y, transform.position.z));
	}
	
	/// <summary>
	/// With thief prevention active, the thief is struck at once as if clicked. Otherwise it stands
	/// for 0.3 s. If it is not clicked in that time (OnClick clears isStealing), it takes the gold
	/// through onSteal and switches to the pack sprite; isSteal then makes Move use
	/// isStealmoveSpeed.
	/// </summary>
	IEnumerator StealCoroutine(){
		
		if( playerDB.data.preventThief.isPreventThief ){
			// chop thief directly
			OnClick();
			yield break;
		}
		
		if( isClick ){
			yield break;
		}
		
		isStealing = true;
		isSteal = false;
		Stop();
		// In the tutorial the hand is placed 50 right of and 200 below the thief, the spots 100
		// below it, and time is paused. WaitForSeconds uses scaled time, so the wait below ends
		// only after OnClick at Step15 sets timeScale back to 1.
		if(playerDB.data.isTutorial) {
			Vector3 temp;
			temp = gameObject.transform.localPosition;
			temp.x+=50;
			temp.y-=200;
			TutorialManager.GetInstance().handSprite.transform.localPosition = temp;
			temp.y+=100;
			TutorialManager.GetInstance().spots.transform.localPosition = temp;
			TutorialManager.GetInstance().handGroup.SetActive(true);
			Time.timeScale = 0;
		}
		yield return new WaitForSeconds(0.3f);
		
		if(isStealing){
			
			if(onSteal != null){
				stealGold = (decimal)TapsDatabase.GetInstance().FindTapsLevelByLevel(PlayerDatabase.GetInstance().data.level).stealGold* new decimal(-1);
				
				onSteal();
				isSteal = true;
				isStealing = false;
				back.SetActive(false);
				move.SetActive(false);
				pack.SetActive(true);
			}
		}
	}
	
	/// <summary>
	/// Holds the buyer for 5 s. A queued buyer broadcasts Queue and LineUpCooldown on arrival, then
	/// leaves the queue and broadcasts Queue again 0.2 s after walking on, so the others recheck
	/// their places.
	/// </summary>
	IEnumerator BuyCoroutine(){
		isBuying = true;
		isBuy = false;
		Stop();
		
		if(isQueue){
			Messenger.Broadcast("Queue");
			Messenger.Broadcast("LineUpCooldown");
		}
		
		yield return new WaitForSeconds(5);
		isQueue = false;
		isBuying = false;
		isBuy =true;
		back.SetActive(false);
		move.SetActive(true);
		move.GetComponent<Animator>().SetBool("queue", false);
		yield return new WaitForSeconds(0.2f);
		Messenger.Broadcast("Queue");
	}
	
	public void SetDirection(Direction d){
		transform.localScale = new Vector3 ( (int)d*scale *-1,  1*scale, 1*scale);
		direction = d;
	}

	/// <summary>
	/// Called by the Messenger event and by the one-second repeat. A queued unit that CrowdManager
	/// says must wait is stopped; otherwise it walks on at 0.07 with the queue animation off.
	/// </summary>
	void Queue(){
		if(isQueue && crowdManager.NeedToQueue(gameObject)){
			StartCoroutine(QueueCoroutine());
		}
		else if(isQueue){
            move.GetComponent<Animator>().enabled = true;
			QueueTime = 0;
			moveSpeed = 0.07f;
			move.GetComponent<Animator>().SetBool("queue", false);

		}
		
	}
	
	/// <summary>
	/// Stops the unit and sets QueueTime to 2, which FixedUpdate counts down. After 2.1 s it walks
	/// on only if QueueTime has reached 0; if another call has reset QueueTime in the meantime,
	/// this one leaves the unit stopped.
	/// </summary>
	public IEnumerator QueueCoroutine(){
        moveSpeed = 0;
        if (Queue_anim == null)
            move.GetComponent<Animator>().enabled = false;
        else
            move.GetComponent<Animator>().SetBool("queue", true);
		QueueTime = 2;
        yield return new WaitForSeconds (2.1f);
		if(QueueTime <= 0)
        {
			move.GetComponent<Animator>().enabled = true;
            moveSpeed = 0.07f;
			move.GetComponent<Animator>().SetBool("queue", false);
        }
    }
	
	
	/// <summary>
	/// Acts only on objects tagged thief. Stolen gold is returned at most once, guarded by
	/// isReturn. The reward drop, the thief-prevention call and the tutorial step advance happen on
	/// the first click only, while the state and sprite reset below runs on every click.
	/// </summary>
	public void OnClick(){
		if (this.gameObject.tag.Equals ("thief")) {
			if(isSteal && !isReturn)
			{
				isReturn = true;
				returnGold();
			}
			if (!isClick) {
				isClick = true;	
				playerDB.preventthief();
				GamePlayManager.GetInstance().DropCoinOrDiamond(transform.localPosition);
				if(playerDB.data.isTutorial == true && TutorialManager.GetInstance().tutorialStep == TutorialStep.Step15 )
				{
				Time.timeScale = 1;
				TutorialManager.GetInstance().tutorialStep = TutorialStep.Step16;
				TutorialManager.GetInstance().TutorialStageState(TutorialStep.Step16);
				}
			}
			
			PlayerDatabase.GetInstance().data.existThief = false;
			
			isStealing = false;
			back.SetActive(false);
			move.SetActive(true);
			pack.SetActive(false);
			shadow.enabled = false;
		}
	}
	


}
