using UnityEngine;

/// <summary>
/// The coin prefab (tag "CoinsTag"): flies to the money panel, then credits gold. Offline-bonus gold
/// (isAddAch) counts toward the gold record; stolen gold handed back does not, as it was counted
/// when first earned. Callers set gold and isAddAch right after Instantiate, so they are read late.
/// </summary>
public class CoinMovement : MonoBehaviour
{
	public bool isAddAch;
	public decimal gold;
	public Vector3 target;		// the money panel's gold, in the coin's parent's space
	public float flyTime = 1f;

	private Vector3 from;
	private float timer;

	void Start()
	{
		from = transform.localPosition;
	}

	void Update()
	{
		timer += Time.deltaTime;
		if (timer > flyTime)
			timer = flyTime;
		transform.localPosition = from + (target - from) * (timer / flyTime);
		if (timer < flyTime)
			return;

		PlayerDatabase playerDB = PlayerDatabase.GetInstance();
		if (isAddAch) {
			playerDB.AddGold(gold);
		} else {
			playerDB.data.gold += gold;
			Messenger.Broadcast("OnGoldChange");
		}
		Messenger.Broadcast("Moneystorage_Sound");
		enabled = false;
		Destroy(gameObject);
	}
}
