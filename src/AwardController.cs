/*
 * Singleton MonoBehaviour that turns granted ConsumableAmountPairs into Award records for
 * ServerHandler and queues a store receipt request to fetch awards. The instance is found or
 * created on first access and survives scene loads. Extra copies destroy themselves on Awake.
 * Awards are requested again when data becomes ready and after each batch is added.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class AwardController : OnDataReadySubscriber
{
	/// <summary>
	/// Set once the first instance claims the singleton; later Awakes compare against _instance to
	/// decide whether to destroy themselves.
	/// </summary>
	private static bool initialized = false;

	private static AwardController _instance = null;
    protected override void DoOnDataReady()
    {
        TryRetrieveAwards();                
        base.DoOnDataReady();
    }

    private void TryRetrieveAwards()
    {
        StoreReceiptTrigger.QueueStoreReceipt(ServerHandler.Awards, 0, false, 2);
    }

    public static ConsumableAmountPair GeneratePairFromAward(Award award) 
    {
        // An award with no kind defaults to credits, and the default is written back into the
        // award passed in.
        if(string.IsNullOrEmpty(award.kind))
        {
            award.kind = "credits";
        }
        // Enum.Parse is case-sensitive and throws if kind names no Consumable member.
        Consumable consumable = (Consumable)System.Enum.Parse(typeof(Consumable), award.kind);
        var toRet = new ConsumableAmountPair(consumable, award.amount, 4, ReceiptType.AWARD);
        return toRet;
    }

    public static Award GenerateAwardFromPair(ConsumableAmountPair cap)
    {
        Award award = new Award();
        award.kind = cap.Key.ToString();
        award.amount = cap.Value;
        // The id has the form year-month-day_millis-random, with month and day padded to two
        // digits, so awards made in the same millisecond differ only by the random part.
        string date = DateTime.Now.Year.ToString() + "-" + DateTime.Now.Month.ToString("00") + "-" + DateTime.Now.Day.ToString("00");
        string time = "_" + DateTime.Now.Millisecond + "-" + UnityEngine.Random.Range(0, 999999999);
        string id = date + time;
        award.id = id;
        return award;
    }

    public void AddAward(List<ConsumableAmountPair> someAwards)
    {
        for (int i = 0; i < someAwards.Count; i++)
        {
            ServerHandler.Instance.AddAward(GenerateAwardFromPair(someAwards[i]));
        }
        // One fetch after the whole batch rather than one per award.
        TryRetrieveAwards();
    }

    public static AwardController Instance
    {
        get
        {
            if (_instance == null)
            {
                // An instance already in the scene is preferred over creating a new GameObject.
                _instance = GameObject.FindObjectOfType<AwardController>();

                if (_instance == null)
                {
                    GameObject go = new GameObject("AwardController");
                    _instance = go.AddComponent<AwardController>();
                }

            }                       

			return _instance;
        }
    }

    protected override void DoAwake()
    {
        base.DoAwake();
        Initialize();
    }

    private void Initialize()
    {
        // A second copy on a different object from the established singleton destroys itself;
        // otherwise this becomes the instance, is unparented because DontDestroyOnLoad applies
        // only to root objects, and is kept across scenes.
        if (initialized && this.gameObject != _instance.gameObject)
        {
            Destroy(this.gameObject);
        }
        else
        {
            _instance = this;
            this.gameObject.transform.parent = null;
            DontDestroyOnLoad(this.gameObject);
            initialized = true;
        }
    }

}
